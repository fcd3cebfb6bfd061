using UnityEngine;
using Lean;

/// <summary>
/// On the monster's swipe area: a swipe that starts on this area moves the monster (the parent)
/// in the swipe's main direction.
/// </summary>
public class MonsterSwipeHandler : MonoBehaviour {

    MoveMonsterKinematic monster;

    void Awake () {
        monster = transform.parent.GetComponent<MoveMonsterKinematic>();
    }

    void OnEnable () {
        LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    void OnDisable () {
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }

    void OnFingerSwipe(LeanFinger finger) {
        // A zero-length ray is a point test where the swipe started.
        Vector2 start = Camera.main.ScreenToWorldPoint(finger.StartScreenPosition);
        RaycastHit2D hit = Physics2D.Raycast(start, Vector2.zero, Mathf.Infinity, LayerMask.GetMask("SwipeArea"));

        if (!hit || hit.collider.gameObject != gameObject)
            return;

        Vector2 delta = finger.SwipeScreenDelta;

        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
            if (delta.x > 0)
                monster.MoveRight();
            else
                monster.MoveLeft();
        }
        else {
            if (delta.y > 0)
                monster.MoveUp();
            else
                monster.MoveDown();
        }
    }
}
