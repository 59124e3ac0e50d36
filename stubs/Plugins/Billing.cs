// Stand-in for the mobile billing plug-in: no store is reached. It answers unpaid: a purchase
// fails and nothing is bought, unless a test's own call marks a product paid.
using UnityEngine;
using UnionAssets.FLE;

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : EventDispatcher
{
    private static UM_InAppPurchaseManager m_instance;

    private System.Collections.Generic.HashSet<string> m_paid = new System.Collections.Generic.HashSet<string>();
    private bool m_isConnecting;

    /// <summary>
    /// Set by a test: the store can't be reached, so each connection fails.
    /// </summary>
    public bool isStoreUnreachable;

    public static UM_InAppPurchaseManager instance
    {
        get { return PlugInObject.Get(ref m_instance); }
    }

    /// <summary>
    /// Connects; the result comes on the next frame, as a store's does.
    /// </summary>
    public void Init()
    {
        m_isConnecting = true;
    }

    private void Update()
    {
        if (m_isConnecting)
        {
            m_isConnecting = false;
            dispatch("on_billing_connect_finished", new UM_BillingConnectionResult { isSuccess = !isStoreUnreachable });
        }
    }

    public void Purchase(string productId)
    {
        bool isPaid = IsProductPurchased(productId);
        Debug.Log("Store: purchase of " + productId + (isPaid ? " paid" : " failed"));
        dispatch("on_purchase_flow_finished", new UM_PurchaseResult { isSuccess = isPaid, product = new UM_InAppProduct { id = productId } });
    }

    public bool IsProductPurchased(string productId)
    {
        return null != productId && m_paid.Contains(productId);
    }

    public bool IsLocalPurchaseExist()
    {
        return 0 < m_paid.Count;
    }

    public void ResetLocalPurchase()
    {
        m_paid.Clear();
    }

    /// <summary>
    /// For tests only: marks a product paid on this phone.
    /// </summary>
    public void MarkPaid(string productId)
    {
        m_paid.Add(productId);
    }
}

public class IOSInAppPurchaseManager : EventDispatcher
{
    private static IOSInAppPurchaseManager m_instance;

    public static IOSInAppPurchaseManager instance
    {
        get { return PlugInObject.Get(ref m_instance); }
    }

    /// <summary>
    /// No store holds anything to give back: the restore completes at once.
    /// </summary>
    public void restorePurchases()
    {
        dispatch("restore_transaction_complete");
    }
}
