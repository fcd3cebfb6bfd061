/*
 * Handles the monster gift screen: it grants a random monster at levels 20, 40, 60 and 80, grants
 * the fixed Facebook and video monsters, and plays gift animations. GiftRandomMonster stores its
 * pick in rndMonster, which the playMonster methods read later, so animations show the monster
 * from the last grant. Each level gift is recorded through SaveGame's gifts flags so it is granted
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterGift : MonoBehaviour {

	public Button gift1;
	public Button gift2;
	public Button gift3;

	public GameObject monsterGift1;
	public GameObject monsterGift2;
	public GameObject monsterGift3;

	public GoofyProduct rndMonster;


	/// <summary>
	/// Locks all three gift buttons; nothing in this class turns them back on.
	/// </summary>
	public void DisableButtons() {
		gift1.interactable = false;
		gift2.interactable = false;
		gift3.interactable = false;
	}

	public void GiftRandomMonster() {
		int random;
		// Integer Random.Range excludes its upper bound, so random is 0, 1 or 2. It is rolled once
		// and applied to whichever tier matches, e.g. random 1 at level 40 gives MonsterPirata.
		random = Random.Range (0, 3);
		int currLvl = LevelManager.instance.CurrentLevel ();

		// A gifts entry of 0 means the gift is still pending. CompleteGift records it afterwards
		// so a repeat call at this level skips the block. Only one level check can match per call.
		if (currLvl == 20 && SaveGame.instance.gifts[0] == 0) {

			switch (random) {
			case 0:
				rndMonster = GoofyStore.instance.MonsterDiabinho;
				break;
			case 1:
				rndMonster = GoofyStore.instance.MonsterGelo;
				break;
			case 2:
				rndMonster = GoofyStore.instance.MonsterRosa;
				break;
			}

			// Activates all three monsters of the tier, but only the rolled one is passed to
			// GiveMonster.
			GoofyStore.instance.MonsterDiabinho.ActiveProduct ();
			GoofyStore.instance.MonsterGelo.ActiveProduct ();
			GoofyStore.instance.MonsterRosa.ActiveProduct ();
			GoofyStore.instance.GiveMonster (rndMonster);

			SaveGame.instance.CompleteGift (0);

		}

		if (currLvl == 40 && SaveGame.instance.gifts[1] == 0) {

			switch (random) {
			case 0:
				rndMonster = GoofyStore.instance.MonsterMumia;
				break;
			case 1:
				rndMonster = GoofyStore.instance.MonsterPirata;
				break;
			case 2:
				rndMonster = GoofyStore.instance.MonsterReilouco;
				break;
			}

			GoofyStore.instance.MonsterMumia.ActiveProduct ();
			GoofyStore.instance.MonsterPirata.ActiveProduct ();
			GoofyStore.instance.MonsterReilouco.ActiveProduct ();
			GoofyStore.instance.GiveMonster (rndMonster);

			SaveGame.instance.CompleteGift (1);

		}

		if (currLvl == 60 && SaveGame.instance.gifts[2] == 0) {

			switch (random) {
			case 0:
				rndMonster = GoofyStore.instance.MonsterGhost;
				break;
			case 1:
				rndMonster = GoofyStore.instance.MonsterUnicornio;
				break;
			case 2:
				rndMonster = GoofyStore.instance.MonsterZumbi;
				break;
			}

			GoofyStore.instance.MonsterGhost.ActiveProduct ();
			GoofyStore.instance.MonsterUnicornio.ActiveProduct ();
			GoofyStore.instance.MonsterZumbi.ActiveProduct ();
			GoofyStore.instance.GiveMonster (rndMonster);

			SaveGame.instance.CompleteGift (2);

		}

		if (currLvl == 80 && SaveGame.instance.gifts[3] == 0) {

			switch (random) {
			case 0:
				rndMonster = GoofyStore.instance.MonsterET;
				break;
			case 1:
				rndMonster = GoofyStore.instance.MonsterRapper;
				break;
			case 2:
				rndMonster = GoofyStore.instance.MonsterRobo;
				break;
			}

			GoofyStore.instance.MonsterET.ActiveProduct ();
			GoofyStore.instance.MonsterRapper.ActiveProduct ();
			GoofyStore.instance.MonsterRobo.ActiveProduct ();
			GoofyStore.instance.GiveMonster (rndMonster);

			SaveGame.instance.CompleteGift (3);
		}
	}

	/// <summary>
	/// Has no level or saved-flag check, so every call grants MonsterPedra again.
	/// </summary>
	public void GiftFacebookMonster() {
		GoofyStore.instance.MonsterPedra.ActiveProduct ();
		GoofyStore.instance.GiveMonster (GoofyStore.instance.MonsterPedra);
	}

	public void GiftVideoMonster() {
		GoofyStore.instance.MonsterNinja.ActiveProduct ();
		GoofyStore.instance.GiveMonster (GoofyStore.instance.MonsterNinja);
	}

	public void playMonster1() {
		// Uses the chosen monster's ItemId as the Animator state name.
		monsterGift1.GetComponent<Animator> ().Play (rndMonster.ItemId);
	}

	public void playMonster2() {
		monsterGift2.GetComponent<Animator> ().Play (rndMonster.ItemId);
	}

	public void playMonster3() {
		monsterGift3.GetComponent<Animator> ().Play (rndMonster.ItemId);
	}

	/// <summary>
	/// Shows rate prompt 1 at level 20 and prompt 2 at level 40; other levels show nothing.
	/// </summary>
	public void ShowRatePanel() {
		if (LevelManager.instance.CurrentLevel () == 20) {
			RateController.instance.ShowRate (1);
		} else if (LevelManager.instance.CurrentLevel () == 40) {
			RateController.instance.ShowRate (2);
		}
	}
}
