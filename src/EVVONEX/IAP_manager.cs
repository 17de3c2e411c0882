/*
 * Sets up Unity IAP with a catalogue of consumable products and one non-consumable product. Once
 * the store reports success, it keeps the store controller and extension provider in static
 * fields, and it turns each validated purchase into an ItemManager.ItemUse call. Start calls
 * InitializePurchasing only while no controller is stored, and UnityPurchasing.Initialize answers
 * later through OnInitialized or OnInitializeFailed. The static buy helpers and GeLocalPrice read
 * the shared controller, so they do nothing, or give an empty price, until that callback has run.
 * A purchase started by InitiatePurchase, or an Apple restore, comes back through ProcessPurchase,
 * which checks the receipt with CrossPlatformValidator before granting anything.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;

namespace EVVONEX
{
    /// <summary>
    /// This MonoBehaviour is the IStoreListener passed to UnityPurchasing.Initialize, so Unity IAP
    /// calls its OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed methods.
    /// </summary>
    public class IAP_manager : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// This ID is registered last in InitializePurchasing with no store-specific IDs, so the
        /// same string is used as its identifier in every store.
        /// </summary>
        public static string kProductIDNonConsumable = "nonconsumable";
        /// <summary>
        /// It is registered without store-specific IDs, and every numbered consumable below also
        /// lists this string as its Apple App Store ID.
        /// </summary>
        public static string kProductIDConsumable = "consumable";
        /// <summary>
        /// These are the general IDs used inside the game. Callers pass them to BuyProductID and
        /// GeLocalPrice, and ProcessPurchase compares definition.id against them with ordinal
        /// equality, so case must match exactly.
        /// </summary>
        public static string kProductIDConsumable_01 = "consumable1";
        public static string kProductIDConsumable_02 = "consumable2";
        public static string kProductIDConsumable_03 = "consumable3";
        public static string kProductIDConsumable_04 = "consumable4";
        public static string kProductIDConsumable_05 = "consumable5";
        public static string kProductIDConsumable_06 = "consumable6";
        public static string kProductIDConsumable_07 = "consumable7";
        public static string kProductIDConsumable_08 = "consumable8";
        public static string kProductIDConsumable_09 = "consumable9";
        public static string kProductIDConsumable_10 = "consumable10";
        public static string kProductIDConsumable_11 = "consumable11";
        public static string kProductIDConsumable_12 = "consumable12";
        public static string kProductIDConsumable_13 = "consumable13";
        public static string kProductIDConsumable_14 = "consumable14";
        public static string kProductIDConsumable_15 = "consumable15";
        public static string kProductIDConsumable_16 = "consumable16";
        
        /// <summary>
        /// These Google Play product names pair by number with the general IDs above. When
        /// kProductIDConsumable_01 is bought on Google Play, the store sees the _01 name, and so on
        /// up to _16.
        /// </summary>
        private static string kProductNameGooglePlayConsumable_01 = "sudoku_vip_level_2_unlock";
        private static string kProductNameGooglePlayConsumable_02 = "sudoku_vip_level_3_unlock";
        private static string kProductNameGooglePlayConsumable_03 = "sudoku_vip_level_4_unlock";
        private static string kProductNameGooglePlayConsumable_04 = "sudoku_vip_level_5_unlock";
        private static string kProductNameGooglePlayConsumable_05 = "sudoku_vip_level_6_unlock";
        private static string kProductNameGooglePlayConsumable_06 = "sudoku_vip_level_7_unlock";
        private static string kProductNameGooglePlayConsumable_07 = "sudoku_vip_level_8_unlock";
        private static string kProductNameGooglePlayConsumable_08 = "sudoku_vip_level_9_unlock";
        private static string kProductNameGooglePlayConsumable_09 = "sudoku_vip_level_10_unlock";
        private static string kProductNameGooglePlayConsumable_10 = "sudoku_vip_level_11_unlock";
        private static string kProductNameGooglePlayConsumable_11 = "sudoku_vip_remove_ads";
        private static string kProductNameGooglePlayConsumable_12 = "sudoku_vip_hint_5";
        private static string kProductNameGooglePlayConsumable_13 = "sudoku_vip_hint_15";
        private static string kProductNameGooglePlayConsumable_14 = "sudoku_vip_hint_30";
        private static string kProductNameGooglePlayConsumable_15 = "sudoku_vip_hint_50";
        private static string kProductNameGooglePlayConsumable_16 = "sudoku_vip_hint_120";

        /// <summary>
        /// It is static so every IAP_manager instance and the static buy and price helpers share
        /// one controller. It stays null until OnInitialized runs, which is what Start and
        /// IsInitialized test.
        /// </summary>
        private static IStoreController m_StoreController;
        /// <summary>
        /// It gives access to store-specific extensions such as IAppleExtensions, which
        /// RestorePurchases needs, and is assigned together with the controller in OnInitialized.
        /// </summary>
        private static IExtensionProvider m_StoreExtensionProvider;

        /// <summary>
        /// Because the controller is static, an IAP_manager started after a successful
        /// initialization skips setup.
        /// </summary>
        void Start()
        {
            if (m_StoreController == null)
            {
                //Purchasing 초기화
                InitializePurchasing();
            }
        }

        /// <summary>
        /// Builds the product catalogue and hands it to Unity IAP, returning at once if both store
        /// objects are already set.
        /// </summary>
        void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }

            // StandardPurchasingModule selects the store for the current platform, and the builder
            // collects the catalogue that Initialize sends to it.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add products
            builder.AddProduct(kProductIDConsumable, ProductType.Consumable);          //인앱 아이템 등록
            // Each IDs entry maps this product to the identifier a given store knows it by. On
            // Google Play the purchase uses sudoku_vip_level_2_unlock, while game code keeps using
            // consumable1.
            builder.AddProduct(kProductIDConsumable_01, ProductType.Consumable, 
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_01, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_02, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_02, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_03, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_03, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_04, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_04, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_05, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_05, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_06, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_06, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_07, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_07, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_08, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_08, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_09, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_09, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_10, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_10, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_11, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_11, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_12, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_12, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_13, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_13, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_14, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_14, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_15, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_15, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDConsumable_16, ProductType.Consumable,
                new IDs() {
                              {kProductIDConsumable, AppleAppStore.Name},
                              { kProductNameGooglePlayConsumable_16, GooglePlay.Name },
                });

            builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
            

            // Initialization is asynchronous. The result arrives later through OnInitialized or
            // OnInitializeFailed on this object, so the store fields are still null when this call
            // returns.
            UnityPurchasing.Initialize(this, builder);
        }

        private static bool IsInitialized()
        {
            // Both fields must be non-null, and OnInitialized assigns them together, so this
            // reports whether that callback has run.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public delegate void Callback(bool value);
        /// <summary>
        /// The event is static, so a subscription outlives any one IAP_manager instance and has to
        /// be removed by the subscriber.
        /// </summary>
        public static event Callback onPurchased;

        /// <summary>
        /// It uses the same catalogue lookup and purchase start as BuyProductID.
        /// </summary>
        public static void BuyProductID2(string productId, Callback a)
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
                        // .. initiate purchase
                        m_StoreController.InitiatePurchase(product);
                    }
            }

                //콜백
                onPurchased(false);
        }

        /// <summary>
        /// Starts a purchase by general ID and returns at once, with the outcome arriving later in
        /// ProcessPurchase or OnPurchaseFailed. Nothing happens, and the caller is not told, when
        /// the store is not initialized, WithID finds no product for the ID, or the store marks the
        /// product unavailable.
        /// </summary>
        public static void BuyProductID(string productId)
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
                        // .. initiate purchase
                        m_StoreController.InitiatePurchase(product);
                    }
                }
        }

        
        //구매내역 불러옴
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                });
            }
        }



        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // apple, google 에서 상품을 가져온 상태의 컨트롤러와 플랫폼별 확장  제공자 
            // 구매 요청, 구매 이력에 접근할 수 있도록 필드에 할당
            m_StoreController = controller;
            // With both fields set, IsInitialized becomes true, so buying and restoring start
            // working and later Start calls skip setup.
            m_StoreExtensionProvider = extensions;
        }
        
        //다국어 지원
        public static string GeLocalPrice(string id) {
            // The empty string is the result until the controller exists, so a price label stays
            // blank before initialization finishes.
            string sPrice = string.Empty;

            // Only the controller is checked here, not the extension provider that IsInitialized
            // also requires.
            if (m_StoreController != null)
            {
                // This reads the price string that the store has already formatted for the user's
                // locale and currency. The id must be one registered in InitializePurchasing,
                // because the result of WithID is used directly.
                sPrice = m_StoreController.products.WithID(id).metadata.localizedPriceString;
            }

            return sPrice;
        }

        /// <summary>
        /// The store fields stay null after a failure, so buying and restoring stay no-ops and
        /// GeLocalPrice keeps returning an empty string.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        }

        /// <summary>
        /// Unity IAP calls this for each new or restored purchase. Receipt validation decides
        /// whether an item is granted, and the product is then matched on its general ID, never on
        /// the Google Play name.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // 영수증 검증
            bool validPurchase = true;
            // The validator checks receipts against the store key data from GooglePlayTangle and
            // AppleTangle and against this app's identifier, so a receipt issued for another app
            // is rejected.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            try
            {
                // Validate throws IAPSecurityException for a receipt that fails the check, which
                // the catch below turns into validPurchase = false. On success it returns the
                // receipts it parsed.
                var result = validator.Validate(args.purchasedProduct.receipt);

                foreach (IPurchaseReceipt ipr in result)
                {
                    GooglePlayReceipt googlePlayReceipt = ipr as GooglePlayReceipt;
                    if (null != googlePlayReceipt)
                    {
                    }
                }
            }
            catch (IAPSecurityException)
            {
                // 영수증 가짜로 검증에 실패 
                validPurchase = false;
            }

            // Only a receipt that passed validation reaches the item grants, and a failed one
            // falls straight through to the return.
            if (validPurchase)
            {
                // 구매 성공처리한다 - 셋팅
                if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
                {
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
                {
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_01, StringComparison.Ordinal))
                {
                    // Item codes follow the product number. consumable1 to consumable9 pass 12 to
                    // 20, consumable11 passes 401, and consumable12 to consumable16 pass 302 to
                    // 306.
                    ItemManager.ItemUse(12);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_02, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(13);
                }


                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_03, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(14);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_04, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(15);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_05, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(16);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_06, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(17);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_07, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(18);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_08, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(19);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_09, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(20);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_11, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(401);
                }


                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_12, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(302);
                }
                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_13, StringComparison.Ordinal))
                {
                   ItemManager.ItemUse(303);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_14, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(304);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_15, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(305);
                }

                else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable_16, StringComparison.Ordinal))
                {
                    ItemManager.ItemUse(306);
                }
            }
            
            // Complete tells Unity IAP the transaction is finished, so the store will not deliver
            // it again. It is returned both for granted items and for receipts that failed
            // validation.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Unity IAP calls this instead of ProcessPurchase when a purchase fails or is cancelled,
        /// so no item code reaches ItemManager.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
        }
    }
}
