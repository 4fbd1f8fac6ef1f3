/*
 * Forwards UI buy buttons to the MyketIABManager on the same GameObject, looked up in Start, each
 * starting one product's purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BuyPanelManager : MonoBehaviour
{
    private MyketIABManager myketIABManager;
    
    private void Start()
    {
        myketIABManager = GetComponent<MyketIABManager>();
    }
    
    public void BuyLandcruser()
    {
        myketIABManager.PurchaseLandcruser();
    }
    
    public void BuySantafe()
    {
        myketIABManager.PurchaseSantafe();
    }
}
