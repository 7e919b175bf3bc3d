/*
 * Connects the game to Google Play in-app billing through the Prime31 plugin. Start subscribes to
 * the plugin's static events, initialises billing once and queries one product, and OnDisable
 * unsubscribes. HandlePurchase starts a purchase whose outcome arrives later through the event
 * handlers, which consume the product and notify LevelMenu either way.
 */
using Prime31;
using System.Collections.Generic;
using UnityEngine;

public class IAPStoreManager : MonoBehaviour
{

    /// <summary>
    /// Static, so it outlives this component: billing init and the inventory query run once per
    /// process even if Start runs again on a new instance.
    /// </summary>
    static bool initiated = false;

    void Start()
    {
        string _key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        // Subscribed on every Start, matched by the removals in OnDisable, so a disabled instance
        // gets no callbacks.
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

        if (!initiated)
        {
            GoogleIAB.init(_key);
            Debug.Log("GoogleIAB.init");

            GoogleIAB.queryInventory(new string[] { "flying_car_unlock_all" });
            Debug.Log("GoogleIAB.queryInventory");
            initiated = true;
        }
    }

    void OnDisable()
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    public static void HandlePurchase(string purchaseId)
    {
        Debug.Log(string.Format("buy {0}", purchaseId));

        GoogleIAB.purchaseProduct(purchaseId);
    }


    #region Event Listeners

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        // Consuming the purchase lets the same product be bought again.
        GoogleIAB.consumeProduct(purchase.productId);

        LevelMenu.Instance.HandlePurchaseComplete();
    }

    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);

        // Failure also calls HandlePurchaseComplete, so the menu finishes its purchase step
        // whatever the outcome.
        LevelMenu.Instance.HandlePurchaseComplete();
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
    }

    void queryInventoryFailedEvent(string reason)
    {
        Debug.Log(string.Format("queryInventoryFailedEvent : {0}", reason));
    }

    #endregion
}
