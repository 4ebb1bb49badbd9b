// Stand-in for the GameAnalytics SDK: events are only logged, nothing is kept or sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete }
    public enum GAResourceFlowType { Source, Sink }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics initialized");
        }

        /// <summary>
        /// Only logs, as every method here does, unlike the real SDK, which queues events and sends
        /// them to the GameAnalytics servers.
        /// </summary>
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics design event " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics design event " + eventName + " = " + eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02)
        {
            Debug.Log("GameAnalytics progression " + status + " " + progression01 + ":" + progression02);
        }

        public static void NewResourceEvent(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GameAnalytics resource " + flow + " " + amount + " " + currency + " " + itemType + ":" + itemId);
        }
    }
}
