using UnityEngine;

/// <summary>
/// On the monster's collider: tells whether the monster stands on a hole and plays its fall.
/// </summary>
public class MonsterCollisions : MonoBehaviour {

    public bool IsOnHole() {
        // Holes are on the Special layer; a zero-length ray is a point test under the monster.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.zero, Mathf.Infinity, LayerMask.GetMask("Special"));

        return hit && hit.collider.CompareTag("Hole");
    }

    public void OnMonsterStopMoving() {
        transform.parent.GetComponent<Animator>().SetTrigger("fall");
    }
}
