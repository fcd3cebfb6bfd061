/*
 * Handles store screen buttons. It opens and closes the shared GoofyStore panel, starting and
 * stopping the in-app billing service alongside it. It also chooses between the one-time
 * free-lives panel and the life store, and grants lives and coins. Start fetches the store panel
 * and the top-bar coin display, so the other methods rely on it having run.
 */
using UnityEngine;

public class StoreController : MonoBehaviour
{

    // Vrbls
    SaveGame sg;
    GuiLifes gl;
    GuiCoins gc;
    GuiRoulette gr;
    
    GameObject panelStore;
    public ModalController panelLifeStore;
    public GameObject panelFreeLives;
    
    void Start()
    {
        panelStore = GoofyStore.instance.panelStore;
        panelStore.SetActive(false);
        
        sg = SaveGame.instance;
        gc = PanelTop.Instance.GuiCoins;
    }

    public void OpenStoreWindow()
    {
        // The billing service starts before the panel shows. The canvas is re-enabled 0.2 s later
        // by ActiveCanvasStore.
        GoofyStore.instance.StartIabServiceInBg();
        GoofyStore.instance.GetComponent<Canvas>().enabled = false;
        panelStore.SetActive(true);
        Invoke("ActiveCanvasStore", 0.2f);
    }

    void ActiveCanvasStore()
    {
        GoofyStore.instance.GetComponent<Canvas>().enabled = true;
    }

    public void CloseStoreWindow()
    {
        GoofyStore.instance.StopIabServiceInBg();
        // Cancels any pending re-enable, so a quick close cannot turn the canvas back on after it
        // has been hidden.
        CancelInvoke("ActiveCanvasStore");
        panelStore.SetActive(false);
        GoofyStore.instance.GetComponent<Canvas>().enabled = false;
    }

    public void SwitchLifeStore()
    {
        // Shares the FirstTimeOutOfLives preference with MapController. The first call shows the
        // free-lives panel and sets the flag to 1; later calls open the life store.
        if (PlayerPrefs.GetInt("FirstTimeOutOfLives", 0) <= 0) {
            PlayerPrefs.SetInt("FirstTimeOutOfLives", 1);
            panelFreeLives.SetActive(true);
        } else {
            panelLifeStore.SetActive(true);
        }
    }

    public void SwitchCoinStore()
    {
    }

    public void AddLife()
    {
        sg.NewLife(1, false);
    }

    public void FreeLife()
    {
        sg.NewLife(1, false);
    }

    public void Free100Coins()
    {
        // Coins change through the top-bar GuiCoins display fetched in Start.
        gc.UpdateCoins(100);
    }

    public void BuyChallenge()
    {
        // Nothing happens when coins are short.
        if (GoofyStore.instance.Coins.amount >= 2000)
        {
            // The challenge costs a flat 2000 coins here, whereas MapController.CompleteChallenge
            // uses the per-world challengePrice.
            LevelManager.instance.PurchaseChallenge();
            gc.UpdateCoins(-2000);
        }
    }

    public void GiveLives() {        
        SaveGame.instance.NewLife(5, false);
        panelFreeLives.SetActive(false);
    }

}
