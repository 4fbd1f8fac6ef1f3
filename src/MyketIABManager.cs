/*
 * Runs in-app purchases through the Myket plugin: Start initializes billing and subscribes
 * handlers to the static IABEventManager events, and OnDestroy removes them and unbinds the
 * service. A buy request sends one of two product ids; on success the matching scene component
 * gets AddCA and the product is consumed. A failed purchase loads newSceneName, while billing and
 * consume results are only logged or ignored.
 */
using MyketPlugin;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyketIABManager : MonoBehaviour
{
    private const string PUBLIC_KEY = "YOUR_MYKET_PUBLIC_KEY";

    /// <summary>
    /// The same constants drive both the purchase request and the success switch, so a grant
    /// happens only when the returned id equals one of them exactly.
    /// </summary>
    private const string LANDCRUSER = "com.quamevex.ShootiSavar.landcruser1";
    private const string SANTAFE = "com.quamevex.ShootiSavar.santafe1";

    private BuyPanelManager buyPanelManager;


    /// <summary>
    /// Scene loaded on any purchase failure, set in the Inspector.
    /// </summary>
    public string newSceneName;
    
    void Awake()
    {
    }

    private void Start()
    {
        // initialize Myket IAB asynchronously
        Initialize();

        buyPanelManager = GetComponent<BuyPanelManager>();
        
        // add event handlers
        IABEventManager.purchaseSucceededEvent += IABEventManager_purchaseSucceededEvent;
        // The events are static, so each subscription is removed in OnDestroy; otherwise handlers
        // of a destroyed instance would still be called.
        IABEventManager.purchaseFailedEvent += IABEventManager_purchaseFailedEvent;
        IABEventManager.billingSupportedEvent += IABEventManager_billingSupportedEvent;
        IABEventManager.billingNotSupportedEvent += IABEventManager_billingNotSupportedEvent;
        IABEventManager.consumePurchaseSucceededEvent += IABEventManager_consumePurchaseSucceededEvent;
        IABEventManager.consumePurchaseFailedEvent += IABEventManager_consumePurchaseFailedEvent;
    }

    private void IABEventManager_consumePurchaseFailedEvent(string obj)
    {
        Debug.LogError("consume fale: " + obj);
    }

    private void IABEventManager_consumePurchaseSucceededEvent(MyketPurchase obj)
    {
        Debug.LogError("consume succes: " + obj.OriginalJson);
    }

    private void IABEventManager_billingNotSupportedEvent(string obj)
    {
        Debug.LogError("init fale: " + obj);
    }

    private void IABEventManager_billingSupportedEvent()
    {
    }

    private void IABEventManager_purchaseFailedEvent(string arg1)
    {
        // The failure reason string is ignored.
        SceneManager.LoadScene(newSceneName);
    }
    
    private void OnDestroy()
    {
            IABEventManager.purchaseSucceededEvent -= IABEventManager_purchaseSucceededEvent;
            IABEventManager.purchaseFailedEvent -= IABEventManager_purchaseFailedEvent;
            IABEventManager.billingSupportedEvent -= IABEventManager_billingSupportedEvent;
            IABEventManager.billingNotSupportedEvent -= IABEventManager_billingNotSupportedEvent;
            IABEventManager.consumePurchaseSucceededEvent -= IABEventManager_consumePurchaseSucceededEvent;
            IABEventManager.consumePurchaseFailedEvent -= IABEventManager_consumePurchaseFailedEvent;
            MyketIAB.unbindService();
    }

    public void PurchaseLandcruser()
    {
        MyketIAB.purchaseProduct(LANDCRUSER);
    }

    public void PurchaseSantafe()
    {
        MyketIAB.purchaseProduct(SANTAFE);
    }

    private void IABEventManager_purchaseSucceededEvent(MyketPurchase purchase)
    {
        
        // An id matching neither case grants nothing but is still consumed below.
        switch (purchase.ProductId)
        {
            case LANDCRUSER:
                // An OtaghKharid must exist in a loaded scene when the event arrives.
                FindAnyObjectByType<OtaghKharid>().AddCA();
                break;
            case SANTAFE:
                FindAnyObjectByType<SantafeKharid>().AddCA();
                break;
        }

        MyketIAB.consumeProduct(purchase.ProductId);
    }
    
    private void Initialize()
    {
        MyketIAB.init(PUBLIC_KEY);
    }
}
