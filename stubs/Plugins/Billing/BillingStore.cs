// A plain stand-in for the in-app billing store, not the real thing: no payment can be made here.
// Purchase records the request and answers unpaid (purchaseFailedEvent); in a run nothing is ever
// bought. It keeps what it was asked (requests) so a run can show it.
//
// SetPaid is ONLY for a test's own call (to stand for a payment that went through): nothing in a
// run, the game or the host may call it.
using System;
using System.Collections.Generic;

public static class BillingStore
{
    /// <summary>The answer to every purchase not paid.</summary>
    public const string Unpaid = "not paid: there is no billing service in this build";

    static HashSet<string> paid = new HashSet<string>();
    /// <summary>The product ids asked for, in order.</summary>
    public static List<string> requests = new List<string>();

    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string, string> purchaseFailedEvent;

    /// <summary>Records the request; answers unpaid unless a test marked the product paid.</summary>
    public static void Purchase(string productId)
    {
        requests.Add(productId);
        if (productId != null && paid.Contains(productId))
        {
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
            return;
        }
        if (purchaseFailedEvent != null) purchaseFailedEvent(productId, Unpaid);
    }

    /// <summary>TESTS ONLY: marks the product paid and reports the payment (purchaseSucceededEvent).</summary>
    public static void SetPaid(string productId)
    {
        paid.Add(productId);
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
    }
}
