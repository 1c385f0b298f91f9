// Stands in for the outside services the game reaches: video ads, the store and analytics. Each
// prints what it was asked; the store answers unpaid unless a test's own call says otherwise.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Console.WriteLine("[ad] " + placementId + " shown");
    }
}

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool answerPaid;

        /// <summary>For tests only: the next purchase is answered paid.</summary>
        public static void AnswerNextPaid() => answerPaid = true;

        public static void Buy(string productId, Action<bool> onResult)
        {
            bool paid = answerPaid;
            answerPaid = false;
            Console.WriteLine("[store] " + productId + (paid ? " paid" : " unpaid"));
            onResult(paid);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine("[analytics] " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}
