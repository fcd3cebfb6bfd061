/*
 * Keeps the one persistent store instance that holds every GoofyProduct reference: currencies,
 * consumables, monsters and coin packs. Start grants starter items and unlocks monsters for the
 * player's level tier, then overlays saved PlayerPrefs values; purchases and in-app restores go
 * through GiveItem, GiveMonster and TakeItem, which write each change back under the product's
 * ItemId. It also shows and hides the store panel and canvas, asks for a rating after a purchase,
 * and tracks which monster is equipped, either by reference or by one of the fixed monster ids.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class GoofyStore : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; GoofyProduct and other classes reach the store through it.
    /// </summary>
    public static GoofyStore instance;

    public GameObject panelStore; 

    public GoofyProduct Lifes;
    public GoofyProduct Coins;
    public GoofyProduct Goo;
    public GoofyProduct Hints;

    public GoofyProduct MonsterBaby;
    public GoofyProduct MonsterCoelho;
    public GoofyProduct MonsterDiabinho;
    public GoofyProduct MonsterET;
    public GoofyProduct MonsterGangster;
    public GoofyProduct MonsterGelo;
    public GoofyProduct MonsterGhost;
    public GoofyProduct MonsterMumia;
    public GoofyProduct MonsterNinja;
    public GoofyProduct MonsterPedra;
    public GoofyProduct MonsterPirata;
    public GoofyProduct MonsterRapper;
    public GoofyProduct MonsterReilouco;
    public GoofyProduct MonsterRobo;
    public GoofyProduct MonsterUnicornio;
    public GoofyProduct MonsterRosa;
    public GoofyProduct MonsterZumbi;
    public GoofyProduct MonsterTricornio;

    public GoofyProduct smallCoinsPack;
    public GoofyProduct mediumCoinsPack;
    public GoofyProduct bigCoinsPack;

    /// <summary>
    /// Becomes MonsterTricornio when GiveStarterItems grants it; IsVirtualGoodEquipped needs it
    /// non-null. It is not written to PlayerPrefs here.
    /// </summary>
    public GoofyProduct equippedMonster;


    /// <summary>
    /// When set, Start puts 10000 coins in Coins before saved values load; a saved Coins entry then
    /// replaces that amount.
    /// </summary>
    public bool testCoins;

    void Awake()
    {
        // Only the first store survives; a later copy, for example from loading a scene that
        // contains one, destroys its GameObject and returns before DontDestroyOnLoad.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        // Keeps the store's GameObject alive across scene loads, so instance stays valid.
        DontDestroyOnLoad(this);
    }

	// Use this for initialization
    void Start()
    {
        // Starter items run before loading, so the Tricornio check sees the inspector amount, not
        // the saved one; GiveMonster then saves it, and LoadSavedGoods reads those values back.
        GiveStarterItems();

        LoadSavedGoods();
        // The canvas stays off while the panel is hidden at 5 s, then returns at 5.5 s with the
        // panel already inactive.
        GetComponent<Canvas>().enabled = false;
        Invoke("HidePanel", 5f);
        Invoke("ShowCanvas", 5.5f);
    }

    void HidePanel() {
        panelStore.SetActive(false);
    }

    void ShowCanvas() {
        GetComponent<Canvas>().enabled = true;
    }

    /// <summary>
    /// Grants each of the 18 monsters through GiveMonster, saving each one.
    /// </summary>
    void TestAllMonsters(){
        // DEBUG
        GiveMonster(MonsterBaby);
        GiveMonster(MonsterCoelho);
        GiveMonster(MonsterDiabinho);
        GiveMonster(MonsterET);
        GiveMonster(MonsterGangster);
        GiveMonster(MonsterGelo);
        GiveMonster(MonsterGhost);
        GiveMonster(MonsterMumia);
        GiveMonster(MonsterNinja);
        GiveMonster(MonsterPedra);
        GiveMonster(MonsterPirata);
        GiveMonster(MonsterRapper);
        GiveMonster(MonsterReilouco);
        GiveMonster(MonsterRobo);
        GiveMonster(MonsterUnicornio);
        GiveMonster(MonsterRosa);
        GiveMonster(MonsterZumbi);
        GiveMonster(MonsterTricornio);
    }

    /// <summary>
    /// Monsters are restored as owned; Goo, Hints and Coins only get their counts back. Lifes and
    /// the coin packs are not read here.
    /// </summary>
    void LoadSavedGoods(){
        GetSavedMonster(MonsterBaby);
        GetSavedMonster(MonsterCoelho);
        GetSavedMonster(MonsterDiabinho);
        GetSavedMonster(MonsterET);
        GetSavedMonster(MonsterGangster);
        GetSavedMonster(MonsterGelo);
        GetSavedMonster(MonsterGhost);
        GetSavedMonster(MonsterMumia);
        GetSavedMonster(MonsterNinja);
        GetSavedMonster(MonsterPedra);
        GetSavedMonster(MonsterPirata);
        GetSavedMonster(MonsterRapper);
        GetSavedMonster(MonsterReilouco);
        GetSavedMonster(MonsterRobo);
        GetSavedMonster(MonsterUnicornio);
        GetSavedMonster(MonsterRosa);
        GetSavedMonster(MonsterZumbi);
        GetSavedMonster(MonsterTricornio);

        GetSavedAmount(Goo);
        GetSavedAmount(Hints);
        GetSavedAmount(Coins);
    }

    void GetSavedMonster(GoofyProduct product){
        // Any saved entry, even 0, marks the monster owned and enabled; with no entry the product
        // keeps its inspector values.
        if(PlayerPrefs.HasKey(product.ItemId)){
            product.amount = PlayerPrefs.GetInt(product.ItemId);
            product.purchased = true;
            product.enabled = true;
        }

    }

    void GetSavedAmount(GoofyProduct product){
        if(PlayerPrefs.HasKey(product.ItemId)){
            product.amount = PlayerPrefs.GetInt(product.ItemId);
        }
    }

    #region GENERAL ACTIONS

    /// <summary>
    /// Closing path: restores the map's left buttons when a MapController exists, then hides the
    /// panel and canvas.
    /// </summary>
    public void BackButton()
    {
        ShowLeftButtons();
        panelStore.SetActive(false);
        GetComponent<Canvas>().enabled = false;

        // BoughtItem is set to 1 by GoofyProduct's purchases; the rating prompt shows once and the
        // flag is cleared.
        if (PlayerPrefs.GetInt("BoughtItem") > 0) {
            RateController.instance.ShowRate(3);
            PlayerPrefs.SetInt("BoughtItem", 0);
        }
        
        // Off the map scene the top panel is hidden after leaving the store.
        if (!SceneController.Instance.IsMap()) {
            PanelTop.Instance.Show(false);
        }
    }

    /// <summary>
    /// Activates the panel with the canvas off and turns the canvas on 0.2 s later through
    /// ActiveCanvasStore.
    /// </summary>
    public void ShowStore() {
        GetComponent<Canvas>().enabled = false;
        panelStore.SetActive(true);
        Invoke("ActiveCanvasStore", 0.2f);
    }

    void ActiveCanvasStore() {
        GetComponent<Canvas>().enabled = true;
    }

    public void ShowLeftButtons() {
        MapController mCont = Object.FindObjectOfType<MapController>();
        if (mCont != null) {
            mCont.ShowLeftButtons();
        }
    }
    #region IN-APP BILLING

	public void StartIabServiceInBg()
    {
        InAppBilling.StartService();
    }

	public void StopIabServiceInBg()
    {
        InAppBilling.StopService();
    }

	public void RestoreTransactions()
    {
        RefreshInventory();
    }

	public void RefreshInventory()
    {
        // Monsters are the only items bought for good, so the owned ids the service reports are
        // matched against them.
        GoofyProduct[] monsters = { MonsterBaby, MonsterCoelho, MonsterDiabinho, MonsterET, MonsterGangster,
            MonsterGelo, MonsterGhost, MonsterMumia, MonsterNinja, MonsterPedra, MonsterPirata, MonsterRapper,
            MonsterReilouco, MonsterRobo, MonsterUnicornio, MonsterRosa, MonsterZumbi, MonsterTricornio };
        // Each reported id is compared with every monster's ItemId; a match runs GiveMonster,
        // which marks it owned and saves it, so repeated restores end in the same state.
        foreach (string itemId in InAppBilling.QueryPurchases())
        {
            foreach (GoofyProduct monster in monsters)
            {
                if (monster.ItemId == itemId)
                    GiveMonster(monster);
            }
        }
    }


	public int GetItemBalance(GoofyProduct product)
    {
        return product.amount;
	}

	/// <summary>
	/// Adds to the count and saves it under the product's ItemId. Example: Goo at 4, GiveItem(Goo,
	/// 3) stores 7.
	/// </summary>
	public void GiveItem(GoofyProduct product, int amount)
    {
        product.amount += amount;
        PlayerPrefs.SetInt(product.ItemId, product.amount);
	}

    /// <summary>
    /// Unlike GoofyProduct.GiveMonster this does not call Refresh; the product's own Update shows
    /// the change within 0.1 s while it is active.
    /// </summary>
    public void GiveMonster(GoofyProduct product){
        product.enabled = true;
        product.purchased = true;
        product.amount = 1;
        PlayerPrefs.SetInt(product.ItemId, product.amount);
    }

	// Will subtract some of the item from the balance
	public void TakeItem(GoofyProduct product, int amount)
    {
        // No clamp at zero, unlike GoofyProduct.Take; the purchase paths in GoofyProduct check the
        // balance before calling it.
        product.amount -= amount;
        PlayerPrefs.SetInt(product.ItemId, product.amount);
	}

	#endregion

	#region STORAGE-RELATED FUNCTIONS

    public bool IsVirtualGoodEquipped(GoofyProduct product)
    {
        // Matches by ItemId, so any product sharing the equipped monster's id counts as equipped.
        return (product.ItemId == equippedMonster.ItemId);
    }

    public bool IsVirtualGoodEquipped(string productId)
    {
        return (productId == equippedMonster.ItemId);
    }

    public GoofyProduct GetEquippedVirtualGood()
    {
        return equippedMonster;
    }

    public void EquipVirtualGood (GoofyProduct goofyProduct) {
        // Only the in-memory reference changes; nothing is saved.
        equippedMonster = goofyProduct;
    }

	#endregion

    void GiveStarterItems() {

        if (testCoins) {
            GoofyStore.instance.Coins.amount = 10000;
        }
         
        // A zero count means Tricornio has not been granted yet, so it is given and equipped.
        if (GetItemBalance(MonsterTricornio) == 0) {
            GiveMonster(MonsterTricornio);
            equippedMonster = MonsterTricornio;
        }

        // Integer division groups levels by twenties: 20–39 gives 1, 40–59 gives 2, 60–79 gives 3,
        // 80–99 gives 4. Only that tier's three monsters are activated; level 45 unlocks Mumia,
        // Pirata and Reilouco, and levels below 20 or from 100 unlock none.
        switch (LevelManager.instance.CurrentLevel() / 20) {
            case 1:
                MonsterGelo.ActiveProduct();
                MonsterRosa.ActiveProduct();
                MonsterDiabinho.ActiveProduct();
                break;
            case 2:
                MonsterMumia.ActiveProduct();
                MonsterPirata.ActiveProduct();
                MonsterReilouco.ActiveProduct();
                break;
            case 3:
                MonsterZumbi.ActiveProduct();
                MonsterGhost.ActiveProduct();
                MonsterUnicornio.ActiveProduct();
                break;
            case 4:
                MonsterRobo.ActiveProduct();
                MonsterET.ActiveProduct();
                MonsterRapper.ActiveProduct();
                break;
        }
    }

	public void EquipVirtualGood (string itemId)
	{
        // Matches fixed id strings rather than each product's ItemId; an unknown id leaves the
        // equipped monster unchanged.
        switch(itemId){
            case "monster_baby":
                equippedMonster = MonsterBaby;
                break;
            case "monster_coelho":
                equippedMonster = MonsterCoelho;
                break;
            case "monster_diabinho":
                equippedMonster = MonsterDiabinho;
                break;
            case "monster_et":
                equippedMonster = MonsterET;
                break;
            case "monster_gangster":
                equippedMonster = MonsterGangster;
                break;
            case "monster_gelo":
                equippedMonster = MonsterGelo;
                break;
            case "monster_ghost":
                equippedMonster = MonsterGhost;
                break;
            case "monster_mumia":
                equippedMonster = MonsterMumia;
                break;
            case "monster_ninja":
                equippedMonster = MonsterNinja;
                break;
            case "monster_pedra":
                equippedMonster = MonsterPedra;
                break;
            case "monster_pirata":
                equippedMonster = MonsterPirata;
                break;
            case "monster_rapper":
                equippedMonster = MonsterRapper;
                break;
            case "monster_reilouco":
                equippedMonster = MonsterReilouco;
                break;
            case "monster_robo":
                equippedMonster = MonsterRobo;
                break;
            case "monster_rosa":
                equippedMonster = MonsterRosa;
                break;
            case "monster_unicornio":
                equippedMonster = MonsterUnicornio;
                break;
            case "monster_zumbi":
                equippedMonster = MonsterZumbi;
                break;
            case "monster_tricornio":
                equippedMonster = MonsterTricornio;
                break;
        }
	}

    public int GetItemBalance (string itemId)
    {
        // Covers monsters only; any other id, such as a currency's, returns 0.
        switch(itemId){
            case "monster_baby":
                return MonsterBaby.amount;
            case "monster_coelho":
                return MonsterCoelho.amount;
            case "monster_diabinho":
                return MonsterDiabinho.amount;
            case "monster_et":
                return MonsterET.amount;
            case "monster_gangster":
                return MonsterGangster.amount;
            case "monster_gelo":
                return MonsterGelo.amount;
            case "monster_ghost":
                return MonsterGhost.amount;
            case "monster_mumia":
                return MonsterMumia.amount;
            case "monster_ninja":
                return MonsterNinja.amount;
            case "monster_pedra":
                return MonsterPedra.amount;
            case "monster_pirata":
                return MonsterPirata.amount;
            case "monster_rapper":
                return MonsterRapper.amount;
            case "monster_reilouco":
                return MonsterReilouco.amount;
            case "monster_robo":
                return MonsterRobo.amount;
            case "monster_rosa":
                return MonsterRosa.amount;
            case "monster_unicornio":
                return MonsterUnicornio.amount;
            case "monster_zumbi":
                return MonsterZumbi.amount;
            case "monster_tricornio":
                return MonsterTricornio.amount;
        }

        return 0;
    }

    public bool StoreVisible() {
        // activeInHierarchy is also false when a parent of the panel is inactive; with no panel
        // assigned the store counts as hidden.
        if (panelStore != null)
            return panelStore.activeInHierarchy;
        return false;
    }

    #endregion
}
