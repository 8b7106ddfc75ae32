// Stands in for TorlaRa's Android billing plugin. A small working replacement written from the game's
// calls: no store is reached, so every purchase answers PurchaseFailed (unpaid). Only a test's own
// call to AnswerNextPurchasePaid makes the next purchase answer PurchaseSuccessful.
using System;
using System.Reflection;

namespace TorlaRa
{
    public static class AndroidInAppPurchases
    {
        static bool nextPaid;

        /// <summary>Test hook: the next purchase, and only that one, answers paid.</summary>
        public static void AnswerNextPurchasePaid() { nextPaid = true; }

        public static void PurchaseItem(string sku, IinAppPurchaseEvents listener)
        {
            bool paid = nextPaid;
            nextPaid = false;
            Console.WriteLine("[Billing] purchase of " + sku + (paid ? ": paid" : ": failed"));
            if (listener == null) return;
            if (paid)
            {
                listener.PurchaseSuccessful(sku);
                return;
            }
            // The failure is answered to the listener's PurchaseFailed(string), when it has one.
            MethodInfo failed = listener.GetType().GetMethod("PurchaseFailed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
            if (failed == null) return;
            try { failed.Invoke(listener, new object[] { sku }); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
        }
    }
}
