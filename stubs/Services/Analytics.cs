// Stand-in for the Google Universal Analytics plugin behind `Analytics.gua`: hits are only logged.
using UnityEngine;

public static class Analytics
{
    public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

public class GoogleUniversalAnalytics
{
    public void setUserID(string userID)
    {
        Debug.Log("Analytics user id: " + userID);
    }
}
