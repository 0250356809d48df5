// Stand-in for the app store's billing: no store, so it answers unpaid; only tests can make it answer paid.
using System;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        static bool paid;

        // Reached by the tests through InternalsVisibleTo.
        internal static void AnswerPaidForTests(bool paid)
        {
            Store.paid = paid;
        }

        public static void Buy(string productId, Action<bool> onAnswer)
        {
            Debug.Log("store: " + productId + (paid ? " paid" : " unpaid"));
            if (onAnswer != null) onAnswer(paid);
        }
    }
}
