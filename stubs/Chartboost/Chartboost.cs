// Stand-in for the Chartboost ad SDK: no ad network is reached. A shown view prints one line and
// stays open until the back key closes it.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static Chartboost()
        {
            Engine.Cleared += () => CBExternal.m_isViewOpen = false;
        }

        public static void cacheInterstitial(CBLocation location)
        {
        }

        public static void cacheMoreApps(CBLocation location)
        {
        }

        public static void showInterstitial(CBLocation location)
        {
            show("interstitial");
        }

        public static void showMoreApps(CBLocation location)
        {
            show("more apps");
        }

        private static void show(string view)
        {
            Debug.Log("Chartboost: " + view + " shown");
            CBExternal.m_isViewOpen = true;
        }
    }

    public static class CBExternal
    {
        internal static bool m_isViewOpen;

        /// <summary>
        /// Closes an open view and answers true, else false.
        /// </summary>
        public static bool onBackPressed()
        {
            if (!m_isViewOpen)
            {
                return false;
            }
            m_isViewOpen = false;
            Debug.Log("Chartboost: view closed");
            return true;
        }
    }
}
