using UnityEngine;

/// <summary>
/// The kick of a swipe; the same object is moved to the monster and plays the direction's
/// animation ("Up", "Down", "Left", "Right").
/// </summary>
public class KickEffect : MonoBehaviour {

    public static KickEffect instance;

    private Animator anim;

    void Awake () {
        instance = this;

        anim = GetComponent<Animator>();
    }

    public void PlayKickEffect(Vector3 position, string direction) {
        transform.position = position;
        anim.SetTrigger(direction);
    }
}
