/*
 * Shop frame that shows in-app product prices and starts purchases through IAPurchase. Start
 * subscribes to transaction events. It fills prices at once if the store is already initialised,
 * or else when the store signals completion. OnDestroy removes both handlers.
 */
using UnityEngine;

public class FrameShopLogic : MonoBehaviour
{
    public UILabel[] productCost;

    void OnEnable()
    {
        HardwareButtonService.AddListener(BackClicked);
    }

    void OnDisable()
    {
        HardwareButtonService.RemoveListener(BackClicked);
    }

    void Start()
    {
        IAPurchase.Instance.OnTransactionEnd += OnTransactionEnd;

        if (!IAPurchase.Instance.isInitDone)
        {
            IAPurchase.Instance.OnInitCompleted += OnInitCompleted;
        }
        else
        {
            OnInitCompleted();
        }
    }

    void OnDestroy()
    {
        // Removing OnInitCompleted is harmless when it was never added, since C# ignores removal
        // of an absent handler.
        IAPurchase.Instance.OnInitCompleted -= OnInitCompleted;
        IAPurchase.Instance.OnTransactionEnd -= OnTransactionEnd;
    }
    public void OnInitCompleted()
    {
        Debug.Log(" ###### INAPP ####### OnInitCompleted");
        
        // Label slots 0 to 2 show products 1 to 3, and slot 3 shows product 0, the one
        // NoAdsClicked buys.
        productCost[0].text = IAPurchase.Instance.GetProductPrice(1);
        productCost[1].text = IAPurchase.Instance.GetProductPrice(2);
        productCost[2].text = IAPurchase.Instance.GetProductPrice(3);
        productCost[3].text = IAPurchase.Instance.GetProductPrice(0);
    }

    public void BackClicked()
    {
        MenuController.Instance.HideFrameShop();
    }

    public void NoAdsClicked()
    {
        IAPurchase.Instance.BuyProduct(0);
    }
    public void InApp1Clicked()
    {
        IAPurchase.Instance.BuyProduct(1);
    }
    public void InApp2Clicked()
    {
        IAPurchase.Instance.BuyProduct(2);
    }
    public void InApp3Clicked()
    {
        IAPurchase.Instance.BuyProduct(3);  
    }


    public void OnTransactionEnd()
    {
        Debug.Log("Finished Transaction");
    }
}
