/*
 * Wraps the cross-platform store plugin. It connects to billing, sends successful purchases to the
 * no-ads switch and to per-product callbacks, and runs restores. On iOS, a first launch that finds
 * local purchase records clears them and marks a restore as pending in the ResetLocalPurchase
 * pref: 1 means a restore is pending, 2 means it is done or not needed. The pending restore runs
 * once billing connects. On restore, SPASAdManager and UserManager re-read their state from the
 * store's purchase records.
 */
using System.Collections.Generic;

using UnityEngine;

using UnionAssets.FLE;
using PelbeLor.Library.Unity;


namespace PelbeLor
{
    public class PurchaseManager : TMonoSingleton<PurchaseManager>
    {
        private Dictionary<string, VoidCallback> m_purchaseSuccessCallback;

        private string m_noAdsProductId;
        private string m_donationProductId;


        private bool m_isConnected;

        private bool m_isNeedRestorePurchase;


        public PurchaseManager()
        {
        }

       
        public override void Initialize()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // The key is absent only on the first iOS launch. Storing 1 keeps the restore
                // pending on later launches until OnRestoreSuccess writes 2.
                if (!PlayerPrefs.HasKey("ResetLocalPurchase"))
                {
                    if (UM_InAppPurchaseManager.instance.IsLocalPurchaseExist())
                    {
                        UM_InAppPurchaseManager.instance.ResetLocalPurchase();

                        m_isNeedRestorePurchase = true;

                        PlayerPrefs.SetInt("ResetLocalPurchase", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ResetLocalPurchase", 2);
                    }
                }
                else
                {
                    // A stored 1 means an earlier automatic restore never reported success, so it
                    // is tried again.
                    if (PlayerPrefs.GetInt("ResetLocalPurchase") == 1)
                    {
                        m_isNeedRestorePurchase = true;
                    }
                }
            }

            // The listeners are registered before ConnectStore, so the connection result reaches
            // onConnectFinished.
            UM_InAppPurchaseManager.instance.addEventListener("on_purchase_flow_finished", onPurchaseFinished);
            UM_InAppPurchaseManager.instance.addEventListener("on_billing_connect_finished", onConnectFinished);

            PurchaseManager.Instance.ConnectStore();

            // SetPurchaseCallback adds to this dictionary, so it can only be used after
            // Initialize.
            m_purchaseSuccessCallback = new Dictionary<string, VoidCallback>();

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    break;

                case RuntimePlatform.IPhonePlayer:
                    // Only iOS restores finish through events. On Android, restore() just re-reads
                    // local purchase state.
                    IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_complete", OnRestoreSuccess);
                    IOSInAppPurchaseManager.instance.addEventListener("restore_transaction_failed", OnRestoreFailed);
                    break;

                case RuntimePlatform.WP8Player:
                    break;
            }
        }

        public void ConnectStore()
        {
            UM_InAppPurchaseManager.instance.Init();
        }
        
        /// <summary>
        /// The ids stay null until this runs, so a purchase result cannot match the no-ads product
        /// before that.
        /// </summary>
        public void InitBasicProduct(string noAdsProductId, string donationProductId)
        {
            m_noAdsProductId = noAdsProductId;
            m_donationProductId = donationProductId;
        }

        private void onPurchaseFinished(CEvent e)
        {
            UM_PurchaseResult result = e.data as UM_PurchaseResult;
            if (result.isSuccess)
            {
                // A successful no-ads purchase turns ads off at once; a callback registered for
                // the same id still runs afterwards.
                if (m_noAdsProductId == result.product.id)
                {
                    TMonoSingleton<SPASAdManager>.Instance.ActivateNoAds();
                }

                if (m_purchaseSuccessCallback.ContainsKey(result.product.id))
                {
                    m_purchaseSuccessCallback[result.product.id]();
                }
            }
        }

        private void onConnectFinished(CEvent e)
        {
            UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
            // Once connected, purchase records can be queried, so the no-ads state is checked and
            // any pending automatic restore starts.
            if (result.isSuccess)
            {
                m_isConnected = true;

                TMonoSingleton<SPASAdManager>.Instance.CheckNoAds();

                if (m_isNeedRestorePurchase)
                {
                    Restore();
                }
            }
            else
            {
                // On failure this reconnects immediately, with no delay or limit, and keeps doing
                // so until a connection succeeds.
                TMonoSingleton<PurchaseManager>.Instance.ConnectStore();
            }
        }

        public void Purchase(string productId)
        {
            UM_InAppPurchaseManager.instance.Purchase(productId);
        }

        public void PurchaseNoAds()
        {
            Purchase(m_noAdsProductId);
        }

        public bool IsNoAdsPurchased()
        {
            return IsProductPurchased(m_noAdsProductId);
        }

        public void PurchaseDonation()
        {
            Purchase(m_donationProductId);
        }

        public bool IsProductPurchased(string productId)
        {
            return UM_InAppPurchaseManager.instance.IsProductPurchased(productId);
        }

        public void Restore()
        {
            // Without a connection nothing is restored. A message is created only for a restore
            // the user asked for, not for the automatic one.
            if (!TMonoSingleton<PurchaseManager>.Instance.IsConnected())
            {
                if (!m_isNeedRestorePurchase)
                {
                    MobileNativeMessage msg = new MobileNativeMessage("RESTORE PURCHASES", "Check network state and please restart this application");
                }

                return;
            }

            // Android refreshes state locally. iOS asks the store and finishes in OnRestoreSuccess
            // or OnRestoreFailed. WP8 does nothing.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    restore();
                    break;

                case RuntimePlatform.IPhonePlayer:
                    IOSInAppPurchaseManager.instance.restorePurchases();
                    break;

                case RuntimePlatform.WP8Player:
                    break;
            }
        }

        /// <summary>
        /// Re-checks every purchase-dependent state against the store's records.
        /// </summary>
        private void restore()
        {
            // Admob
            TMonoSingleton<SPASAdManager>.Instance.CheckNoAds();

            TMonoSingleton<UserManager>.Instance.CheckInfiniteChoco();
        }

        public void OnRestoreSuccess()
        {
            restore();

            // An automatic restore finishes silently, clears the pending flag and stores 2, so it
            // does not repeat on the next launch.
            if (!m_isNeedRestorePurchase)
            {
                MobileNativeMessage msg = new MobileNativeMessage("RESTORE PURCHASES", "Sucess");
            }
            else
            {
                m_isNeedRestorePurchase = false;

                PlayerPrefs.SetInt("ResetLocalPurchase", 2);
            }
        }

        public void OnRestoreFailed()
        {
            // ios case - if iTune Account is invalid, show error popup.
            if (!m_isNeedRestorePurchase)
            {
                MobileNativeMessage msg = new MobileNativeMessage("RESTORE PURCHASES", "Failed");
            }
        }

        public void OnStoreConnectForRestore(CEvent e)
        {
            // The handler removes itself first, so it reacts to a single connection result.
            UM_InAppPurchaseManager.instance.removeEventListener("on_billing_connect_finished", OnStoreConnectForRestore);

            UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
            if (result.isSuccess)
            {
                restore();
            }
            else
            {
                MobileNativeMessage msg = new MobileNativeMessage("CAN NOT CONNECT", "CHECK NETWORK STATE AND RESTART THIS APPLICATION");
            }
        }

        public void SetPurchaseCallback(string purchaseId, VoidCallback callback)
        {
            // Dictionary.Add throws if the product id already has a callback.
            m_purchaseSuccessCallback.Add(purchaseId, callback);
        }

        public void OnDonationPurchase()
        {
            MobileNativeMessage msg = new MobileNativeMessage("THANK YOU!", "Thank you so much for your very generous donation to PelbeLor Inc.!");
        }

        public bool IsConnected()
        {
            // Set true only by a successful connection; this class never clears it.
            return m_isConnected;
        }
    }
}
