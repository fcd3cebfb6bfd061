using UnityEngine;

/// <summary>
/// A breakable box: plays its break when a monster hits it.
/// </summary>
public class FeedbackTile : MonoBehaviour {

    public GameObject mainSprite;

    public void EnterTile() {
        GetComponent<Animator>().SetTrigger("break");
    }
}
