/*
 * Wraps Unity IAP. Init registers every ProductName entry with the store, and the IStoreListener
 * callbacks record the controller, finish purchases and update saved state. BuyProduct and
 * RestoreTransaction show a loading screen and start a 30-second named timeout that shows a
 * connection-failed message. Each success or failure callback removes that timeout and closes the
 * loading screen. Ad removal is saved to PlayerPrefs and AppConst.IsBuyAd, while other products
 * add tips to the saved TipCount.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance
    {
        get;
        private set;
    }


    bool m_Inited;
    IStoreController m_controller;
    IExtensionProvider m_extensions;

    /// <summary>
    /// Callbacks for the one purchase in flight; a new BuyProduct call overwrites them.
    /// </summary>
    System.Action<string> handleFinished, handleFailed;
    public void Init()
    {
        Instance = this;
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        string[] temps = Enum.GetNames(typeof(ProductName));
        // The first enum name is registered as non-consumable and every later one as consumable,
        // so the ad-removal entry must stay first in ProductName.
        for (int i = 1; i < temps.Length; i++)
        {
            builder.AddProduct(temps[i], ProductType.Consumable);
        }
        builder.AddProduct(temps[0], ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);

    }

    /// <summary>
    /// 购买产品
    /// </summary>
    /// <param name="productId"></param>
    /// <param name="finished"></param>
    /// <param name="failed"></param>
    public void BuyProduct(string productId, System.Action<string> finished = null, System.Action<string> failed = null)
    {
        // Before the store is ready, this only retries initialization and returns; the purchase is
        // dropped and neither callback runs.
        if (!m_Inited)
        {
            Init();
            return;
        }
        UIRoot.Instance.ShowLoading();

        // Uses the same key as RestoreTransaction, so a new request replaces any pending timeout.
        CoroutineManager.Instance.AddCoroutine("PurchaseFailed", PurchaseFailed(30));//显示loading
        handleFinished = finished;
        handleFailed = failed;
        m_controller.InitiatePurchase(productId);
    }

    /// <summary>
    /// 获取产品多语言价格
    /// </summary>
    /// <param name="productId"></param>
    /// <returns></returns>
    public string GetProdectPrice(string productId)
    {
        // Returns an empty string when the store is not ready or the id is not found.
        if (!m_Inited)
        {
            Init();
            return string.Empty;
        }

        var products = m_controller.products.all;
        for (int i = 0; i < products.Length; i++)
        {
            if (products[i].definition.id.Equals(productId))
            {
                return products[i].metadata.localizedPriceString;
            }
        }
        return string.Empty;

    }

    public void RestoreTransaction()
    {

        UIRoot.Instance.ShowLoading();
        CoroutineManager.Instance.AddCoroutine("PurchaseFailed", PurchaseFailed(30));//显示loading

        // Uses the Apple extension; the boolean result only decides which tip is shown.
        m_extensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) =>
        {
            CoroutineManager.Instance.RemoveCoroutine("PurchaseFailed");
            if (result)
                UIRoot.Instance.ShowTip(TextID.RestorePurchaseSuccess, true);
            else
                UIRoot.Instance.ShowTip(TextID.RestorePurchaseFailed, true);

            UIRoot.Instance.CloseLoading();
        });
    }



    #region callback
    void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_controller = controller;
        m_extensions = extensions;
        m_Inited = true;
        // Windows opened before the store finished initializing can now refresh their prices.
        Window_Tips window = WindowManager.Instance.GetWindow<Window_Tips>(WindowName.Window_Tips);

        if (window != null)
        {
            window.RefreshPrice();
        }

        Window_Start start = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);

        if (start != null)
        {
            start.m_PriceText.text = GetProdectPrice(ProductName.r9_remove_ad.ToString());
        }

    }

    void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
    {

        Debug.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
        // Left false so the next BuyProduct or GetProdectPrice call retries Init.
        m_Inited = false;


    }

    PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs e)
    {
        CoroutineManager.Instance.RemoveCoroutine("PurchaseFailed");
        if (handleFinished != null)
        {
            handleFinished(e.purchasedProduct.definition.id);
        }

        // Ad removal is permanent: it is saved under its product id, the same key GameManager
        // reads at start.
        if (e.purchasedProduct.definition.id.Equals(ProductName.r9_remove_ad.ToString()))//非消耗品
        {
            PlayerPrefs.SetInt(e.purchasedProduct.definition.id, 1);
            AppConst.IsBuyAd = true;
            Window_Start end = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
            if (end != null)
            {
                end.m_RemoveADGo.SetActive(false);
            }


        }
        else
        {
            // A consumable's enum value is its tip amount: buying a product whose value is 5 adds
            // 5 to TipCount.
            int temp = (int)Enum.Parse(typeof(ProductName), e.purchasedProduct.definition.id);
            PlayerPrefs.SetInt("TipCount", PlayerPrefs.GetInt("TipCount", 0) + temp);
            UIRoot.Instance.RefreshTipCount();
        }

        UIRoot.Instance.CloseLoading();
        handleFinished = null;
        handleFailed = null;
        // Complete tells Unity IAP the purchase is fully handled, since all rewards are granted
        // above.
        return PurchaseProcessingResult.Complete;
    }

    void IStoreListener.OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        //ui
        CoroutineManager.Instance.RemoveCoroutine("PurchaseFailed");
        if (handleFailed != null)
        {
            handleFailed(i.definition.id);
        }
        handleFailed = null;
        handleFinished = null;
        UIRoot.Instance.CloseLoading();
    }
    #endregion

    /// <summary>
    /// Fires only if no store callback removes it first.
    /// </summary>
    System.Collections.IEnumerator PurchaseFailed(float time)
    {
        yield return new WaitForSeconds(time);
        UIRoot.Instance.ShowConnectionFailed();
    }

}
