/*
 * Persistent in-app purchase manager built on UM_InAppPurchaseManager. Awake keeps the first copy
 * across scene loads and starts the client: handlers are hooked once, four products are
 * registered, then Connect runs. A successful connection triggers a restore pass and
 * OnInitCompleted. A purchase shows the widget overlay, and the finish handler grants the product,
 * raises OnTransactionEnd and hides the overlay; resuming the app reruns the restore pass.
 */
using System;
using UnityEngine;


public class IAPurchase : MonoBehaviourSingleton<IAPurchase>
{
	public UIWidget widget;

	private bool move;

	private float toAlpha;

	private float timeCnt;

	/// <summary>
	/// Both events start with an empty delegate, so raising them with no subscribers does not
	/// throw.
	/// </summary>
	public event Action OnTransactionEnd = delegate
	{
	};

	public event Action OnInitCompleted = delegate
	{
	};

	/// <summary>
	/// Mirrors the widget state set by OpenClose; true while the purchase overlay is hidden.
	/// </summary>
	public bool IsClose = true;

	/// <summary>
	/// Guards StartManually so the client events are subscribed and the products added only once.
	/// </summary>
	private bool initCallBack;

	public bool isInitDone;

	private UICamera[] cameraTab;

	private void Awake()
	{
		if (MonoBehaviourSingleton<IAPurchase>._instance == null)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			this.cameraTab = UnityEngine.Object.FindObjectsOfType<UICamera>();
			StartManually();
		}
		else
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
	}

	private void prepareList()
	{
	}

	public void StartManually()
	{
		if (UM_InAppPurchaseManager.Client.IsConnected)
		{
			return;
		}
		if (!this.initCallBack)
		{
			Debug.Log(" ###### INAPP ####### StartManually");
			this.initCallBack = true;
			UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.OnRestoreFinished += OnPurchasesRestoreFinishedAction;
			// Products must be in the list before Connect, because the restore pass run by the
			// connection handler walks that list.
			this.initProducts();
			UM_InAppPurchaseManager.Client.Connect();
		}
	}

	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
	{
		Debug.Log(" ###### INAPP ####### OnBillingConnectFinishedAction");
		// The handler unsubscribes itself, so it runs once per subscription.
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
		if (result.isSuccess)
		{
			this.isInitDone = true;
			this.RestorePurchasesAndroid();
			if (this.OnInitCompleted != null)
			{
				this.OnInitCompleted();
			}
		}
		else
		{
			Debug.LogError("U_IAP Failed to connect: " + result.message);
		}
	}

	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		Debug.Log(" ###### INAPP #######  OnPurchaseFlowFinishedAction (UM_PurchaseResult result)");
		if (result != null && result.isSuccess)
		{
			// Grants by product: no-ads hides the banner and stores the flag; the first, second
			// and third coin packs add 20000, 100000 and 5000000 gold. Each grant is saved right
			// away.
			if (result.product.id.Equals("com.renridex.apohils.noads"))
			{
				MonoBehaviourSingleton<AdsManager>.Instance.HideBanner();
				PersistenceData.Instance.SaveData.noAds = true;
				PersistenceData.Instance.Save();
			}
			if (result.product.id.Equals("com.renridex.apohils.coins1"))
			{
				PersistenceData.Instance.SaveData.TotalGold += 20000;
				PersistenceData.Instance.Save();
			}
			if (result.product.id.Equals("com.renridex.apohils.coins2"))
			{
				PersistenceData.Instance.SaveData.TotalGold += 100000;
				PersistenceData.Instance.Save();
			}
			if (result.product.id.Equals("com.renridex.apohils.coins3"))
			{
				PersistenceData.Instance.SaveData.TotalGold += 5000000;
				PersistenceData.Instance.Save();
			}
		}
		else
		{
			Debug.LogError("U_IAP OnPurchaseFlowFinishedAction");
		}
		// Runs after success and failure alike, so listeners always hear of the end of a
		// transaction and the overlay is always hidden.
		if (this.OnTransactionEnd != null)
		{
			this.OnTransactionEnd();
		}
		this.OpenClose(false);
	}

	private void OnPurchasesRestoreFinishedAction(UM_BaseResult res)
	{
		Debug.Log(" ###### INAPP #######  OnPurchasesRestoreFinishedAction(UM_BaseResult res)");
		this.OpenClose(false);
	}

	private void initProducts()
	{
		// Added in this order, no-ads then three coin packs, so with an otherwise empty list index
		// 0 is no-ads and 1 to 3 are the coin packs used by BuyProduct and GetProductPrice; only
		// no-ads is non-consumable.
		UM_InAppPurchaseManager.InAppProducts.Add(this.createProduct("com.renridex.apohils.noads", false));
		UM_InAppPurchaseManager.InAppProducts.Add(this.createProduct("com.renridex.apohils.coins1", true));
		UM_InAppPurchaseManager.InAppProducts.Add(this.createProduct("com.renridex.apohils.coins2", true));
		UM_InAppPurchaseManager.InAppProducts.Add(this.createProduct("com.renridex.apohils.coins3", true));
	}

	private UM_InAppProduct createProduct(string id, bool isConsumable)
	{
		UM_InAppProduct product = new UM_InAppProduct();
		product.id = id;
		product.IsConsumable = isConsumable;
		return product;
	}

	/// <summary>
	/// id is a list index, not a product id; the overlay opens before the store flow and is closed
	/// by the finish handler.
	/// </summary>
	public void BuyProduct(int id)
	{
		this.OpenClose(true);
		Debug.Log("PRIDUCT : " + UM_InAppPurchaseManager.InAppProducts[id]);
		UM_InAppPurchaseManager.Client.Purchase(UM_InAppPurchaseManager.InAppProducts[id]);
	}

	public void RestorePurchases()
	{
		RestorePurchasesAndroid();
	}

	public string GetProductPrice(int id)
	{
		return UM_InAppPurchaseManager.InAppProducts[id].LocalizedPrice;
	}

	public void OpenClose(bool open)
	{
		this.widget.gameObject.SetActive(open);
		this.IsClose = !open;
	}

	public void DoNothing()
	{
	}

	private void turnTouches(bool on)
	{
		for (int i = 0; i < this.cameraTab.Length; i++)
		{
			this.cameraTab[i].eventType = (on ? UICamera.EventType.UI_3D : UICamera.EventType.UI_2D);
		}
	}

	/// <summary>
	/// Asks the client which registered products are owned; only no-ads is reapplied, while owned
	/// coin packs are just logged, so this pass never adds gold.
	/// </summary>
	public void RestorePurchasesAndroid()
	{
		for (int i = 0; i < UM_InAppPurchaseManager.InAppProducts.Count; i++)
		{
			bool flag = UM_InAppPurchaseManager.Client.IsProductPurchased(UM_InAppPurchaseManager.InAppProducts[i]);
			if (flag)
			{
				string id = UM_InAppPurchaseManager.InAppProducts[i].id;
				if (id.Equals("com.renridex.apohils.noads"))
				{
					Debug.Log("RESTORE NOADS");
					MonoBehaviourSingleton<AdsManager>.Instance.HideBanner();
					PersistenceData.Instance.SaveData.noAds = true;
					PersistenceData.Instance.Save();
				}
				if (id.Equals("com.renridex.apohils.coins1"))
				{
					Debug.Log("RESTORE COINS1");
				}
				if (id.Equals("com.renridex.apohils.coins2"))
				{
					Debug.Log("RESTORE COINS2");
				}
				if (id.Equals("com.renridex.apohils.coins3"))
				{
					Debug.Log("RESTORE COINS3");
				}
			}
		}
	}

	/// <summary>
	/// On resume (pause is false) the restore pass runs again.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			this.RestorePurchases();
		}
	}
}
