/*
 * Every 0.1 s marks the PickMonster nearest the center as closeToCenter and plays the
 * choose-monster sound whenever that pick moves to another GameObject.
 */
using UnityEngine;

public class MonsterCaroussel : MonoBehaviour {

	PickMonster[] monstersCaroussel;
	float minDistanceToCenter;
	PickMonster closer;

	public MusicController mc;

	int lastPickId;

	// Use this for initialization
	void Start () {
		monstersCaroussel = FindObjectsOfType<PickMonster>();
		InvokeRepeating("CheckCentered", 0f, 0.1f);
	}

	private void CheckCentered() {
		minDistanceToCenter = 1000f;

		foreach (PickMonster pickMonster in monstersCaroussel) {
			pickMonster.closeToCenter = false;

			// Strict less-than keeps the first of equally near monsters; one must be nearer than
			// 1000 to replace the previous pick.
			if (pickMonster.distanceToCenter < minDistanceToCenter) {
				minDistanceToCenter = pickMonster.distanceToCenter;
				closer = pickMonster;
 			}
		}
		closer.closeToCenter = true;

		if (closer.gameObject.GetInstanceID() != lastPickId) {
			lastPickId = closer.gameObject.GetInstanceID();
			// reproduz who's that monster
			mc.PlayChooseMonster ();
		}

	}
}
