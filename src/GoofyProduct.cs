/*
 * Drives one store item's buy button and label and carries out coin purchases for it. Refresh is
 * the shared step: it runs on enable, on becoming visible, about ten times a second from Update,
 * and after each state change, recomputing interactability from the enabled and purchased flags
 * and the coin balance held by GoofyStore.instance. Purchases check that balance, grant through
 * GoofyStore or the local GiveMonster, take the coins, save counts in PlayerPrefs keyed by ItemId,
 * then log analytics and events.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoofyProduct : MonoBehaviour
{
    public string Name;
    public string Description;
    /// <summary>
    /// PlayerPrefs key for this item's saved amount, also passed to analytics; Take, GiveMonster
    /// and GoofyStore all save under it.
    /// </summary>
    public string ItemId;
    public PurchaseTypes purchaseType;
    public double paymentAmount;
    /// <summary>
    /// Declared by this class, so Refresh, ActiveProduct and the store read and write this flag; it
    /// is separate from Behaviour.enabled, which it hides.
    /// </summary>
    public bool enabled;
    /// <summary>
    /// Once true, a Coin product's buyBtn stays non-interactable and its label reads Owned.
    /// </summary>
    public bool purchased;
    public int amount;

    Button btnBackground;

    public Button buyBtn;
    public Text buyLabel;
    public Transform buyCoin;
    private Image buyCoinImage;
    private GameObject buyButton;
    protected Animator _BuyButtonAnimator;
    public bool freeMonster;

    private int _AnimNormalHash = Animator.StringToHash("Base Layer.Normal");

	private int _AnimHighlightedHash = Animator.StringToHash("Base Layer.Highlighted");

	private int _AnimPressedHash = Animator.StringToHash("Base Layer.Pressed");

	private int _AnimDisabledHash = Animator.StringToHash("Base Layer.Disabled");

    /// <summary>
    /// Countdown in seconds until Update's next Refresh; reset to 0.1 each time it runs out.
    /// </summary>
    private float timeToCheck = 0.1f;

    public enum PurchaseTypes
    {
        Coin,
        Ads,
        Facebook,
        Money,
        LimitedVideo
    };

    void Start()
    {
        // These lookups run in Start, after the first OnEnable, which is why Refresh guards
        // btnBackground and buyCoinImage against null.
        btnBackground = GetComponent<Button>();
        buyButton = transform.Find("VisualBuyButton")?.gameObject;
        
        if (buyButton != null)
        {
            Debug.Log(buyButton.GetComponent<Animator>());
            _BuyButtonAnimator = buyButton.GetComponent<Animator>();

            // The coin icon is looked up only when the VisualBuyButton child exists; otherwise
            // buyCoinImage stays null and the icon toggles below are skipped.
            if (buyCoin != null) {
                buyCoinImage = buyCoin.gameObject.GetComponent<Image> ();
            }
        }       
    }

    void OnBecameVisible()
    {
        Refresh();
    }

    void OnEnable()
    {
        Refresh();
        // Sets the starting label; the freeMonster line below runs for any purchase type and needs
        // buyLabel assigned.
        if (buyLabel != null && purchaseType.Equals(PurchaseTypes.Coin))
        {
            buyLabel.text = paymentAmount.ToString();
        }

        if (buyLabel != null && purchaseType.Equals(PurchaseTypes.Ads))
        {
            buyLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Free_caps");
        }

        if (freeMonster) {
            buyLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Watch_caps");
        }
    }

    void Update()
    {
        timeToCheck -= Time.deltaTime;
        // Example: at 60 frames per second this fires about every sixth frame; leftover time is
        // dropped rather than carried into the next countdown.
        if (timeToCheck <= 0.0f)
        {
            timeToCheck = 0.1f;
            Refresh();
        }
    }

    void Refresh()
    {
        // With no buyBtn nothing is refreshed, not even the Ads label.
        if (buyBtn == null)
            return;

        // Enable / disable buy-button depending on money and if item is enabled / purchased
        if (purchaseType.Equals(PurchaseTypes.Coin))
        {
            if (btnBackground != null)
            {
                // The background button follows only the enabled flag, while buyBtn also needs the
                // item unowned and affordable.
                btnBackground.interactable = enabled;
            }

            if (GoofyStore.instance != null)
            {
                bool before = buyBtn.interactable;
                // Example: enabled, not purchased, 150 coins and a price of 200 gives false; once
                // the balance reaches 200 the next tick turns it true.
                bool after = enabled && !purchased && GoofyStore.instance.Coins.amount >= paymentAmount;

                // Writing only on a change avoids setting interactable on every tick.
                if (before != after)
                {
                    buyBtn.interactable = after;
                }
            }

            // Owned wins over Unavailable; when neither applies the label keeps the price text set
            // by OnEnable or ActiveProduct. These branches need buyLabel assigned.
            if (purchased)
            {
                buyLabel.alignment = TextAnchor.MiddleCenter;
                buyLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Owned");

                if (buyCoinImage != null) {
                    buyCoinImage.enabled = false;
                }
            }
            else if (!enabled)
            {
                buyLabel.alignment = TextAnchor.MiddleCenter;
                buyLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Unavailable");

                if (buyCoinImage != null) {
                    buyCoinImage.enabled = false;
                }
            }
        }
        else if (purchaseType.Equals(PurchaseTypes.Ads))
        {
            if (freeMonster) {
                buyLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Watch_caps");
            } else {
                buyLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Free_caps");
            }
        }
    }

    /// <summary>
    /// Unlocks the item: makes buyBtn interactable, sets the enabled flag and, for Coin items,
    /// restores the price layout (right-aligned text, coin icon, amount). The closing Refresh can
    /// undo parts of this: a purchased item goes back to Owned, and an unaffordable one gets a
    /// non-interactable buyBtn.
    /// </summary>
    public void ActiveProduct()
    {
        if (buyBtn != null)
        {
            buyBtn.interactable = true;
        }
        
		enabled = true;

        if (purchaseType.Equals(PurchaseTypes.Coin)) {
            if (buyLabel != null)
            {
                buyLabel.alignment = TextAnchor.MiddleRight;
            }

            if (buyCoinImage != null)
            {
                buyCoinImage.enabled = true;
            }

            if (buyLabel != null)
            {
                buyLabel.text = paymentAmount.ToString();
            }
            Refresh();
        }
    }

    /// <summary>
    /// Lowers the count, clamping at zero, and saves it. Example: amount 2, take 5 stores 0.
    /// </summary>
    public void Take(int amountToTake)
    {
        amount -= amountToTake;
        if (amount < 0)
            amount = 0;
        PlayerPrefs.SetInt (ItemId, amount);
    }

    #region MENU BUTTON ACTIONS

    /// <summary>
    /// Coin purchase of goo: at price p it adds 3 to GoofyStore's Goo and removes (int)p coins.
    /// Refresh here runs before the coins are taken, so this button's state catches up on the next
    /// Update tick.
    /// </summary>
    public void BuyGoo()
    {
        if (GoofyStore.instance.Coins.amount >= paymentAmount) // Can afford
        {
            // Play purchase noise
            GoofyJukebox.instance.Play(GoofyJukebox.instance.compra);
            GoofyStore.instance.GiveItem(GoofyStore.instance.Goo, 3);
            Refresh();
            // Take money
            GoofyStore.instance.TakeItem(GoofyStore.instance.Coins, (int)paymentAmount);
            // The balance is saved under PlayerCoins as well as under Coins' ItemId, which
            // TakeItem writes.
            PlayerPrefs.SetInt ("PlayerCoins", GoofyStore.instance.Coins.amount);
            // Asks for a rating when the store is left.
            PlayerPrefs.SetInt("BoughtItem", 1);

            // Update analytics
            if (ItemId != null)
            {
                if (AnalyticsController.instance != null) {
                    AnalyticsController.instance.LogEvent("Products", "Buy", ItemId, 1);
                }
                
            }
            if (EventsController.instance != null) {
                EventsController.instance.LogEvent("CoinsSpent", (int) paymentAmount);
                EventsController.instance.LogEvent("GooEarned", 3);
            }
        }
    }

    /// <summary>
    /// Same flow as BuyGoo, but grants this product itself through GiveMonster and logs
    /// MonsterBought. It does not check purchased, so it relies on buyBtn being non-interactable
    /// once the item is owned.
    /// </summary>
    public void Buyme() {

        if (GoofyStore.instance.Coins.amount >= paymentAmount) // Can afford
        {
            // Play purchase noise
            GoofyJukebox.instance.Play(GoofyJukebox.instance.compra);
            // Give imagainary present on scene
            GiveMonster();
            Refresh();
            // Take money

            GoofyStore.instance.TakeItem(GoofyStore.instance.Coins, (int)paymentAmount);
            PlayerPrefs.SetInt ("PlayerCoins", GoofyStore.instance.Coins.amount);
            // Asks for a rating when the store is left.
            PlayerPrefs.SetInt("BoughtItem", 1);

            // Update analytics
            if (ItemId != null)
            {
                if (AnalyticsController.instance != null) {
                    AnalyticsController.instance.LogEvent("Products", "Buy", ItemId, 1);
                }
            }
            if (EventsController.instance != null) {
                EventsController.instance.LogEvent("CoinsSpent", (int) paymentAmount);
                EventsController.instance.LogEvent("MonsterBought", 1);
            }     
        }
    }

    /// <summary>
    /// Marks the item owned with a count of 1 and saves it; the Refresh in between switches a Coin
    /// item's label to Owned and disables its buyBtn.
    /// </summary>
    void GiveMonster(){
        enabled = true;
        purchased = true;
        amount = 1;
        Refresh();
        PlayerPrefs.SetInt(ItemId, amount);
    }

    #endregion

}
