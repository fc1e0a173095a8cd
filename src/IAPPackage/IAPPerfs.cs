/*
 * Records purchases in PlayerPrefs as the ints 0 or 1. Ad removal is stored under IAP_RemoveAds,
 * and each product under IAP_ plus its enum name, such as IAP_Skin1. A key that was never set
 * reads as 0, so it counts as not bought. Instance lazily creates one shared object that holds no
 * state.
 */
using UnityEngine;

namespace IAPPackage
{
    public class IAPPerfs
    {
        private static IAPPerfs instance = null;

        public static IAPPerfs Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IAPPerfs();
                }
                return instance;
            }
        }

        public void SetRemoveAds(bool removed)
        {
            PlayerPrefs.SetInt("IAP_RemoveAds", removed ? 1 : 0);
        }

        public bool IsAdsRemoved()
        {
            return PlayerPrefs.GetInt("IAP_RemoveAds") == 1;
        }

        public void SetProductItem(ShopProductNames product, bool bought)
        {
            PlayerPrefs.SetInt("IAP_" + product, bought ? 1 : 0);
        }

        public bool IsProductItem(ShopProductNames product)
        {
            return PlayerPrefs.GetInt("IAP_" + product) == 1;
        }
    }
}
