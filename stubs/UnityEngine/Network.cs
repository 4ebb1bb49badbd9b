// Stand-in for Unity's legacy networking (Network, NetworkView, NetworkPlayer): there is no server here, so every connection attempt fails.
namespace UnityEngine
{
    public enum NetworkConnectionError { ConnectionFailed = 15 }

    public enum NetworkDisconnection { }

    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }

    public enum RPCMode { Server = 0 }

    public struct NetworkPlayer
    {
        readonly int index;
        public readonly string externalIP;
        internal NetworkPlayer(int index, string externalIP) { this.index = index; this.externalIP = externalIP; }
        public override string ToString() { return index.ToString(); }
    }

    public static class Network
    {
        public static NetworkPeerType peerType { get; private set; }
        public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
        public static bool isServer { get { return peerType == NetworkPeerType.Server; } }

        // Without a connection the local player has no index and no known external address.
        public static NetworkPlayer player { get { return new NetworkPlayer(-1, "UNASSIGNED_SYSTEM_ADDRESS"); } }
        public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }

        // No connection to the player, so no ping was measured.
        public static int GetAveragePing(NetworkPlayer player) { return -1; }

        // No server answers: the attempt fails, and next frame (unless Disconnect ended it) every active object hears OnFailedToConnect.
        public static NetworkConnectionError Connect(string IP, int remotePort, string password)
        {
            Debug.Log("Network: connecting to " + IP + ":" + remotePort);
            peerType = NetworkPeerType.Connecting;
            EngineHost.Post(() =>
            {
                if (peerType != NetworkPeerType.Connecting) return;
                peerType = NetworkPeerType.Disconnected;
                Debug.Log("Network: failed to connect to " + IP + ":" + remotePort + ": " + NetworkConnectionError.ConnectionFailed);
                foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
                    if (go != null) go.SendMessage("OnFailedToConnect", NetworkConnectionError.ConnectionFailed, SendMessageOptions.DontRequireReceiver);
            });
            return NetworkConnectionError.ConnectionFailed;
        }

        // Nothing is ever connected; this ends a pending attempt.
        public static void Disconnect()
        {
            peerType = NetworkPeerType.Disconnected;
        }
    }

    public class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            Debug.LogError("Can't send RPC function '" + name + "' since no connection was started.");
        }
    }
}
