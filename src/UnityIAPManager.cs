using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP manager. Attach this script to a persistant game object in the scene.
/// </summary>
public class UnityIAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Start; it points at the last instance started.
    /// </summary>
    public static UnityIAPManager Insatance;
    /// <summary>
    /// Static, so it survives scene loads, and a later instance's Start skips initialization once
    /// it is set.
    /// </summary>
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    // Use this for initialization
    void Start()
    {
        Insatance = this;
        DontDestroyOnLoad(this);
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    // Use this for initialization
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct("10010_1", ProductType.Consumable);
        // Product ids must match the ids configured in the stores. All of them are registered as
        // consumables.
        builder.AddProduct("10020_1", ProductType.Consumable);
        builder.AddProduct("10060_1", ProductType.Consumable);
        builder.AddProduct("10030_1", ProductType.Consumable);
        builder.AddProduct("10040_1", ProductType.Consumable);
        builder.AddProduct("10050_1", ProductType.Consumable);
        builder.AddProduct("20020_1", ProductType.Consumable);
        builder.AddProduct("20060_1", ProductType.Consumable);
        builder.AddProduct("20030_1", ProductType.Consumable);
        builder.AddProduct("20050_1", ProductType.Consumable);


        builder.AddProduct("10100_1", ProductType.Consumable);
        builder.AddProduct("12500_1", ProductType.Consumable);
        builder.AddProduct("30100_1", ProductType.Consumable);
        builder.AddProduct("30500_1", ProductType.Consumable);
        builder.AddProduct("50500_1", ProductType.Consumable);
        builder.AddProduct("50200_1", ProductType.Consumable);
        builder.AddProduct("50100_1", ProductType.Consumable);


        builder.AddProduct("dum111", ProductType.Consumable);
        builder.AddProduct("dum112", ProductType.Consumable);
        builder.AddProduct("dum113", ProductType.Consumable);
        builder.AddProduct("dum114", ProductType.Consumable);
        builder.AddProduct("dum115", ProductType.Consumable);
        builder.AddProduct("dum116", ProductType.Consumable);
        builder.AddProduct("dum117", ProductType.Consumable);
        builder.AddProduct("dum118", ProductType.Consumable);
        builder.AddProduct("dum119", ProductType.Consumable);
        builder.AddProduct("dum120", ProductType.Consumable);

        builder.AddProduct("40100_1", ProductType.Consumable);
        builder.AddProduct("40200_1", ProductType.Consumable);
        builder.AddProduct("40300_1", ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are set together only in OnInitialized. Until that callback runs, purchases
    /// and restores are refused.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // Every product the store returned is wrapped and handed to CInAppManager, including ones
        // not available to purchase.
        Product[] ProductList = controller.products.all;

        List<IAPProduct> lstIAPProducts = new List<IAPProduct>();
        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            lstIAPProducts.Add(new IAPProduct(item));
        }

        CInAppManager.Instance.RequestProductData(lstIAPProducts);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Complete is returned even when PurcahseComplete throws, so the store treats the purchase as
    /// finished and does not deliver it again. The exception is only logged.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        try
        {
            CInAppManager.Instance.PurcahseComplete(args.purchasedProduct, true, string.Empty);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        int num = EnumExtensions.ToInt(failureReason);
        // The failure reason is passed on as its enum name.
        CInAppManager.Instance.PurcahseComplete(product, false, failureReason.ToString());
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

}
