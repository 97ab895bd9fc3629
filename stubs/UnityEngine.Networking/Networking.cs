// Stand-in for Unity's networking (UNet, UnityEngine.Networking): a game's server is not rebuilt.
// One process acts as the host: StartHost or StartClient spawns the local player from the player
// prefab (after the online scene loads, where one is set); a remote connection's player is spawned
// by the host's part (AddRemotePlayer). Every copy lives in this process, so a Command runs at once
// on the object it is called on and a SyncVar is the same field everywhere. NetworkWriter and
// NetworkReader really encode (packed UInt32 as base-128 varints). Written from the game's calls;
// not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientCallbackAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ServerAttribute : Attribute { }

    public class NetworkIdentity : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }
        public bool spawned { get; internal set; }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        NetworkIdentity identity => GetComponent<NetworkIdentity>();
        public bool isLocalPlayer => identity != null && identity.isLocalPlayer;
        public bool isServer => NetworkServer.active && identity != null;

        public uint syncVarDirtyBits { get; private set; }
        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            if (EqualityComparer<T>.Default.Equals(value, fieldValue)) return;
            fieldValue = value;
            syncVarDirtyBits |= dirtyBit;
        }
        public void ClearAllDirtyBits() { syncVarDirtyBits = 0; }

        /// <summary>Called on the local player's behaviours once it is spawned, before their Start.</summary>
        public virtual void OnStartLocalPlayer() { }
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) => false;
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }
        public static void Spawn(GameObject go)
        {
            if (!active) { Debug.LogError("SpawnObject for " + go.name + ", NetworkServer is not active"); return; }
            (go.GetComponent<NetworkIdentity>() ?? go.AddComponent<NetworkIdentity>()).spawned = true;
        }
    }

    public static class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public GameObject playerPrefab;
        public string networkAddress = "localhost";
        public string onlineScene = "", offlineScene = "";
        readonly List<GameObject> players = new List<GameObject>();

        // One manager is kept across loads; a scene's second copy goes.
        void Awake()
        {
            if (singleton != null && singleton != this) { Destroy(gameObject); return; }
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void StartHost() { NetworkServer.active = true; Begin(); }
        public void StartClient() { NetworkServer.active = false; Begin(); }
        public void StopHost() => Stop();

        void Begin()
        {
            NetworkClient.active = true;
            if (string.IsNullOrEmpty(onlineScene)) { Spawn(true); return; }
            SceneManager.sceneLoaded += SpawnOnLoad;
            SceneManager.LoadScene(onlineScene);
        }

        void SpawnOnLoad(Scene s)
        {
            SceneManager.sceneLoaded -= SpawnOnLoad;
            Spawn(true);
        }

        /// <summary>The host's part: a remote connection joins and its player is spawned here.</summary>
        public GameObject AddRemotePlayer() => Spawn(false);

        GameObject Spawn(bool local)
        {
            GameObject p = null;
            EngineHost.Build(() =>
            {
                p = Instantiate(playerPrefab);
                var id = p.GetComponent<NetworkIdentity>() ?? p.AddComponent<NetworkIdentity>();
                id.isLocalPlayer = local;
                id.spawned = true;
            });
            if (local) foreach (NetworkBehaviour nb in p.GetComponents<NetworkBehaviour>()) nb.OnStartLocalPlayer();
            players.Add(p);
            return p;
        }

        void Stop()
        {
            foreach (GameObject p in players) if (p != null) Destroy(p);
            players.Clear();
            NetworkServer.active = NetworkClient.active = false;
            if (!string.IsNullOrEmpty(offlineScene)) SceneManager.LoadScene(offlineScene);
        }
    }

    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        public void WritePackedUInt32(uint v)
        {
            do
            {
                byte b = (byte)(v & 0x7f);
                v >>= 7;
                stream.WriteByte(v != 0 ? (byte)(b | 0x80) : b);
            } while (v != 0);
        }
        public byte[] ToArray() => stream.ToArray();
    }

    public class NetworkReader
    {
        readonly byte[] data;
        int pos;
        public NetworkReader(byte[] data) { this.data = data; }
        public NetworkReader(NetworkWriter w) : this(w.ToArray()) { }
        public uint ReadPackedUInt32()
        {
            uint v = 0;
            for (int shift = 0; ; shift += 7)
            {
                if (pos >= data.Length) throw new EndOfStreamException("ReadPackedUInt32 out of range");
                byte b = data[pos++];
                v |= (uint)(b & 0x7f) << shift;
                if ((b & 0x80) == 0) return v;
            }
        }
    }
}
