// Stand-in for the app-store billing service (in-app purchases) that SDK.Pay.PayManager asks. It
// never takes money: every purchase is answered unpaid, and no key, setting or date changes that.
// Only a test may set isPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        /// <summary>The answer every purchase gets. Tests alone set it.</summary>
        public static bool isPaid;

        /// <summary>The products asked for, in order.</summary>
        public static readonly List<string> requests = new List<string>();

        /// <summary>Asks to buy the product and answers at once whether it was paid.</summary>
        public static void Buy(string productId, Action<bool> onResult)
        {
            requests.Add(productId);
            Debug.Log("Store: buy " + productId + (isPaid ? " paid" : " unpaid"));
            onResult(isPaid);
        }
    }
}
