// Stand-in for the app-store billing service (in-app purchases) that SDK.Pay.PayManager asks. It
// never takes money: every purchase is answered unpaid, and no key, setting or date changes that.
// Only a test may set isPaid.
using System;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        /// <summary>The answer every purchase gets. Tests alone set it.</summary>
        public static bool isPaid;

        /// <summary>Asks to buy the product and answers at once whether it was paid.</summary>
        public static void Buy(string productId, Action<bool> onResult)
        {
            Debug.Log("Store: buy " + productId + (isPaid ? " paid" : " unpaid"));
            onResult(isPaid);
        }
    }
}
