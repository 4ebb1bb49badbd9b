// Stand-in for Firebase Cloud Messaging: the game only imports the namespace (LobbyShop.6.cs); there is no push service here.
namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
    }
}
