namespace GameHost
{
    /// <summary>A new start clears the services' in-process state; what they keep on disk stays.</summary>
    static class Services
    {
        public static void Reset()
        {
            PhotonCloud.Reset();
            PlayFab.PlayFabCloud.Reset();
            UnityEngine.Purchasing.StoreTestMode.Pays = false;
        }
    }
}
