// Stand-in for the GameAnalytics SDK: prints each event it is told ("analytics: ...") and keeps nothing else.
using System;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Each call only prints a line; the real SDK sends its events to GameAnalytics.
    /// </summary>
    public enum GAResourceFlowType
    {
        Source,
        Sink
    }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("analytics: initialize");
        }

        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("analytics: " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Console.WriteLine("analytics: " + eventName + " = " + eventValue);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Console.WriteLine("analytics: resource " + flowType + " " + currency + " " + amount + " " + itemType + " " + itemId);
        }
    }
}
