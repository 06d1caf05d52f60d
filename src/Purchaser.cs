/*
 * Sets up Unity IAP with three non-consumable products and records each owned or bought product as
 * a PlayerPrefs flag ("Remove_Ads", "Small_Package", "Super_Package"). Awake publishes the
 * instance and starts initialization. The store answers asynchronously through the IStoreListener
 * callbacks, and OnInitialized fills the static controller fields that Start, BuyProductID and
 * IsInitialized read. ProcessPurchase sets the same flags for new purchases that Start restores
 * from existing receipts.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    //keep a store controller reference

    private static IStoreController storeController;
    /// <summary>
    /// Static, so the controller and extensions are shared by every Purchaser and stay set after
    /// the first OnInitialized.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// These ids are registered with the builder and matched ordinally in ProcessPurchase, so they
    /// must equal the store's product ids exactly.
    /// </summary>
    public static string PRODUCT_REMOVE_ADS = "remove_ads";


    public static string PRODUCT_SMALL_PACKAGE = "small_package";

    public static string PRODUCT_SUPER_PACKAGE = "super_package";


    /// <summary>
    /// Set in each Awake, so it points to the most recently awakened Purchaser.
    /// </summary>
    public static Purchaser Instance
    {
        get;
        set;
    }


    //Initialization

    public void Awake()
    {
        Instance = this;
        InitializePurchasing();
    }

    /// <summary>
    /// Restores flags from receipts; if OnInitialized has not arrived yet, this call restores
    /// nothing.
    /// </summary>
    void Start()
    {
        if (storeController == null)
        {
            return;
        }
        Product product_remove_ads = storeController.products.WithID(PRODUCT_REMOVE_ADS);
        if (product_remove_ads != null && product_remove_ads.hasReceipt)
        {
            PlayerPrefs.SetInt("Remove_Ads", 1);
        }


        Product product_small_package = storeController.products.WithID(PRODUCT_SMALL_PACKAGE);
        if (product_small_package != null && product_small_package.hasReceipt)
        {
            PlayerPrefs.SetInt("Small_Package", 1);
        }

        Product product_super_package = storeController.products.WithID(PRODUCT_SUPER_PACKAGE);
        if (product_super_package != null && product_super_package.hasReceipt)
        {
            PlayerPrefs.SetInt("Super_Package", 1);
        }


    }


    public void InitializePurchasing()
    {
        // Prevents a second UnityPurchasing.Initialize once the static controller and extensions
        // are both set.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Non-consumables keep their receipts, which is what lets Start detect earlier purchases.
        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);

        builder.AddProduct(PRODUCT_SMALL_PACKAGE, ProductType.NonConsumable);

        builder.AddProduct(PRODUCT_SUPER_PACKAGE, ProductType.NonConsumable);

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return storeController != null && m_StoreExtensionProvider != null;
    }

    //Purchase

    public void BuyProductID(string productId)
    {
        // Purchases fail with only a log message until initialization completes or for unknown or
        // unavailable ids.
        if (IsInitialized())
        {
            Product product = storeController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        storeController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returns Complete for every product, including unrecognized ids, so the store treats each
    /// transaction as finished once the flag is written.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
        {
            Debug.Log("You bought no ads");
            PlayerPrefs.SetInt("Remove_Ads", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SMALL_PACKAGE, StringComparison.Ordinal))
        {
            Debug.Log("You bought small package");
            PlayerPrefs.SetInt("Small_Package", 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SUPER_PACKAGE, StringComparison.Ordinal))
        {
            Debug.Log("You bought super package");
            PlayerPrefs.SetInt("Super_Package", 1);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id rather than the generic id used elsewhere.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
