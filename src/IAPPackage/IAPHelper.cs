/*
 * Wraps the IAP manager as a lazily created singleton that starts store initialization on first
 * access, maps integer keys to product names, and mirrors purchase state into IAPPerfs. When
 * initialization succeeds, each returned store product is routed either to the remove-ads flag or
 * to its own product flag, and then UpdateEvent subscribers are notified. Purchase methods report
 * false through their callback while the manager is uninitialized; otherwise they buy through the
 * manager and store a success before reporting it. Query methods read only the stored flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IAPPackage
{
    public class IAPHelper
    {
        /// <summary>
        /// A skin's key is its index plus SKIN_BEGIN, so with an offset of 0, skin index 1 looks up
        /// key 1; REMOVE_ADS sits above SKIN_END so it cannot collide with a skin key.
        /// </summary>
        private static readonly int SKIN_BEGIN = 0;
        private static readonly int SKIN_1 = 1;
        private static readonly int SKIN_END = 100;
        private static readonly int REMOVE_ADS = 101;

        /// <summary>
        /// While false, the private print helper writes nothing.
        /// </summary>
        private static bool _isDebug = false; 

        /// <summary>
        /// Only keys 1 and 101 are filled, in the constructor; the indexer throws
        /// KeyNotFoundException for any other key.
        /// </summary>
        private Dictionary<int,ShopProductNames> _productMap = new Dictionary<int,ShopProductNames>();
        /// <summary>
        /// Cleared in InitializeResult whatever the status turns out to be.
        /// </summary>
        private bool _initializationInProgress;

        public delegate void ProductStatusUpdate();
        /// <summary>
        /// Raised only after every product flag has been written, so handlers read updated values.
        /// </summary>
        public event ProductStatusUpdate UpdateEvent;

        private static IAPHelper instance = null;


        private IAPHelper()
        {
            //초기화 
            if(!IAPManager.Instance.IsInitialized() && !_initializationInProgress)
            {
                _initializationInProgress = true;
                // InitializeResult runs when the manager reports back; the map entries below are
                // added whatever the outcome.
                IAPManager.Instance.InitializeIAPManager(InitializeResult);
            }

            _productMap.Add(SKIN_1, ShopProductNames.Skin1);
            _productMap.Add(REMOVE_ADS, ShopProductNames.Removeads);

        }
        public static IAPHelper Instance
        {
            get
            {
                // First access creates the instance, and that is what starts store initialization.
                if (instance == null)
                {
                    instance = new IAPHelper();
                }
                return instance;
            }
        }

        private void InitializeResult(IAPOperationStatus status, string message, List<StoreProduct> shopProducts)
        {
            print("InitializeResult");
            _initializationInProgress = false;
            // On failure no flags are written and UpdateEvent is not raised, so stored values keep
            // what they held before.
            if (status == IAPOperationStatus.Success)
            {
                UpdateProduct(shopProducts);
            }
        }

        private void UpdateProduct(List<StoreProduct> shopProducts)
        {

            print("UpdateProduct");
            for (int i = 0; i < shopProducts.Count; i++)
            {
                bool active = shopProducts[i].active;
                var product = IAPManager.Instance.ConvertNameToShopProduct(shopProducts[i].productName);
                
                print("UpdateProduct name : " + product + " active: " + active.ToString());
                // Any product other than Removeads is stored as a skin under its own name.
                if (product == ShopProductNames.Removeads)
                {
                    RefreshADs(active);
                    
                }
                else
                {
                    RefreshSkin(product, active);
                }
            }

            // The null check stops an event with no subscribers from throwing
            // NullReferenceException.
            if (UpdateEvent != null)
            {
                UpdateEvent();
            }
        }

        private void RefreshADs(bool removed)
        {
            print("RefreshADs :" + removed.ToString());
            IAPPerfs.Instance.SetRemoveAds(removed);
        }

        private void RefreshSkin(ShopProductNames product, bool bought)
        {
            print("RefreshSkin :" + product.ToString());
            IAPPerfs.Instance.SetProductItem(product, bought);
        }


        public void BuyRemovedAds(System.Action<bool> action)
        {
            if (!IAPManager.Instance.IsInitialized())
            {
                // No purchase is attempted or queued; the caller must retry once initialization
                // has finished.
                action(false);
                return;
            }

            var productName = _productMap[REMOVE_ADS];
            print("BuyRemovedAds");
            
            IAPManager.Instance.BuyProduct(productName,
                       (status, message, product) =>
                       {
                           
                           bool ret = false;
                           // Only a success status writes the flag; any other status reports false
                           // and leaves stored state unchanged.
                           if (status == IAPOperationStatus.Success)
                           {
                               RefreshADs(true);
                               ret = true;
                           }

                           print("productName : " + productName +" Status "+ ret.ToString());
                           action(ret);
                       });
    }

    public void BuySkin(int skinIndex, System.Action<int,bool> action)
        {
            if (!IAPManager.Instance.IsInitialized())
            {
                action(skinIndex, false);
                return;
            }

            // For example, skinIndex 1 gives key 1 and Skin1, while 0 or 2 throws
            // KeyNotFoundException before any purchase starts.
            var productName = _productMap[skinIndex + SKIN_BEGIN];
            print("BuySkin : " + productName.ToString());
            IAPManager.Instance.BuyProduct(productName,
                       (status, message, product) =>
                       {
                           bool ret = false;
                           if (status == IAPOperationStatus.Success)
                           {
                               RefreshSkin(ShopProductNames.Skin1, true);
                               ret = true;
                           }

                           print("productName : " + productName + " Status " + ret.ToString());
                           action(skinIndex,ret);
                       });
        }


        /// <summary>
        /// Reads the locally stored flag set by initialization or a successful purchase, not the
        /// store itself.
        /// </summary>
        public bool IsAdsRemoved()
        {
            return IAPPerfs.Instance.IsAdsRemoved();
        }

        public bool IsPurchesSkin(int skinIndex)
        {
            // Uses the same index-to-key mapping as BuySkin, so unmapped indices throw here too.
            var productName = _productMap[skinIndex + SKIN_BEGIN];
            return IAPPerfs.Instance.IsProductItem(productName);
        }

        private void print(string str)
        {
            if (_isDebug)
            {
                Debug.Log("TJTJ: " + str);
            }
        }

    }
}
