/*
 * Drives one monster tile in a scrolling picker. Each frame it checks whether the tile counts as
 * centered and whether the monster is owned, and updates the tile, the scroller's main image and
 * the play button. The monster id is read from the tile's current sprite name. All store lookups
 * sit in empty catch blocks, so a failing lookup leaves the visuals unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickMonster : MonoBehaviour {

	public ScrollRectEnsureVisible scroller;
	private RectTransform rt;

	public Button btnPlay;

	public Sprite enabledSprite;
	public Sprite disabledSprite;

	/// <summary>
	/// Recomputed every frame by CheckCentered. closeToCenter is only read in this class.
	/// </summary>
	public float distanceToCenter;

	public bool closeToCenter;

	// Use this for initialization
	void Awake () {
		// Cached in Awake so it is ready before Start calls Checkme.
		rt = GetComponent<RectTransform> ();
	}
	

	void Start () {
		Checkme ();
	}
	
	public void Checkme() {
		SelectEquippedMonster ();
		CheckCentered ();
	}

	void Update() {
		CheckCentered ();
		CheckBuyed ();
	}

	public void SelectEquippedMonster() {

		// The id comes from whatever sprite is currently shown. After a swap to enabledSprite or
		// disabledSprite, later lookups use that sprite's name.
		string monsterId = GetComponent<Image>().sprite.name;

		try{
			if(GoofyStore.instance.GetItemBalance(monsterId) > 0) {
				GetComponent<Image>().sprite = enabledSprite;
			}
			else {
				GetComponent<Image>().sprite = disabledSprite;
			}
			if(GoofyStore.instance.IsVirtualGoodEquipped(monsterId)) {

				scroller.CenterOnItem (rt);
				// Hides the tile while the equipped monster appears in the scroller's main image.
				GetComponent<Image>().color = new Color(0,0,0,0);
				scroller.centerMonsterMainImage.sprite = enabledSprite;

			}
		}
		catch {
		}
	}


	public void SelectMonster() {

		string monsterId = GetComponent<Image>().sprite.name;

		scroller.CenterOnItem (rt);

		try{
			if(GoofyStore.instance.GetItemBalance(monsterId) > 0) {
				GoofyStore.instance.EquipVirtualGood(monsterId);
				GoofyProduct equippedMonster = GoofyStore.instance.equippedMonster;

				btnPlay.interactable = true;
				GetComponent<Image>().sprite = enabledSprite;
				scroller.centerMonsterMainImage.sprite = enabledSprite;
			}
			else {
				btnPlay.interactable = false;
				GetComponent<Image>().sprite = disabledSprite;
				scroller.centerMonsterMainImage.sprite = disabledSprite;
			}
		}
		catch {
		}
	}

	public void CheckCentered() {

		float positionOnScreen = RectTransformUtility.WorldToScreenPoint (null, transform.position).x;
		// Integer division halves the width; for a 1080-pixel screen and x = 700, the distance is
		// |700 - 540| = 160.
		distanceToCenter = Mathf.Abs (positionOnScreen - Screen.width / 2);

		if (closeToCenter) {
			GetComponent<Image>().color = new Color(0,0,0,0);
			// While centered, this runs every frame and re-equips the monster whenever its balance
			// is above zero.
			SelectMonsterImage ();
		} else {
			GetComponent<Image>().color = Color.white;
		}
		
	}

	public void SelectMonsterImage() {

		string monsterId = GetComponent<Image>().sprite.name;

		try{
			if(GoofyStore.instance.GetItemBalance(monsterId) > 0) {
				GoofyStore.instance.EquipVirtualGood(monsterId);
				GoofyProduct equippedMonster = GoofyStore.instance.equippedMonster;

				btnPlay.interactable = true;
				GetComponent<Image>().color = new Color(0,0,0,0);
				scroller.centerMonsterMainImage.sprite = enabledSprite;
			}
			else {
				btnPlay.interactable = false;
				GetComponent<Image>().color = new Color(0,0,0,0);
				scroller.centerMonsterMainImage.sprite = disabledSprite;
			}
		}
		catch {
		}
	}


	/// <summary>
	/// Called every frame to keep the tile sprite in line with ownership.
	/// </summary>
	public void CheckBuyed() {

		string monsterId = GetComponent<Image>().sprite.name;

		try{
			if(GoofyStore.instance.GetItemBalance(monsterId) > 0) {
				GetComponent<Image>().sprite = enabledSprite;
			}
			else {
				GetComponent<Image>().sprite = disabledSprite;
			}
		}
		catch {
		}
	}
}
