using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace GameHost
{
    /// <summary>
    /// The player's side of the start: loads scene 0 and takes what a player does with taps and
    /// typing as commands. Tests drive the same methods.
    /// </summary>
    public static class Host
    {
        public static TextWriter Out = Console.Out;

        /// <summary>Starts the game with its data (saves, the services' files) in dataDir.</summary>
        public static void Start(string dataDir)
        {
            Directory.CreateDirectory(dataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.GetFullPath(dataDir));
            EngineHost.Reset();
            Services.Reset();
            Statics.Reset();
            EngineHost.SceneBuilder = Scenes.Build;
            EngineHost.FolderBuilder = Scenes.Folder;
            Application.LoadLevel(0);
            EngineHost.Frame();
        }

        /// <summary>Runs one typed command; returns false on quit.</summary>
        public static bool Execute(string line)
        {
            string[] w = Split(line);
            if (w.Length == 0) return true;
            string[] rest = w.Skip(1).ToArray();
            switch (w[0].ToLowerInvariant())
            {
                case "quit": case "exit": return false;
                case "press": Press(w[1], w.Skip(2).ToArray()); break;
                case "type": Type(w[1], string.Join(" ", w.Skip(2))); break;
                case "key": Key(w[1]); break;
                case "frames": EngineHost.RunFrames(int.Parse(w[1])); break;
                case "wait": EngineHost.RunSeconds(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "texts": foreach (string t in Texts(rest.Length > 0 ? rest[0] : null)) Out.WriteLine(t); break;
                case "panels": Out.WriteLine(string.Join(", ", Panels())); break;
                case "join": PhotonCloud.AddRemotePlayer(w[1]); EngineHost.Frame(); break;
                case "rpc": Rpc(w[1], w[2], w.Skip(3).ToArray()); break;
                case "leave": PhotonCloud.RemoveRemotePlayer(PhotonNetwork.otherPlayers.First(p => p.NickName == w[1])); EngineHost.Frame(); break;
                case "room": RemoteRoom(w[1], w[2], w[3], w[4], 10, w.Skip(5).ToArray()); EngineHost.Frame(); break;
                case "sent": Sent(rest.Length > 0 ? rest[0] : null); break;
                case "axis": Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "help": Out.WriteLine("press Component[#n].Method [args] | type Object text | key KeyCode | axis NAME VALUE | join NAME | leave NAME | rpc NAME Method [args] | room NAME MODE MAP PASSWORD PLAYER... | sent [Method] | frames N | wait SECONDS | texts [filter] | panels | quit"); break;
                default: Out.WriteLine("unknown command: " + w[0] + " (help lists them)"); break;
            }
            return true;
        }

        /// <summary>Taps a UI handler: the method of the active component of that type, with its arguments.</summary>
        public static object Press(string handler, params string[] args)
        {
            int dot = handler.LastIndexOf('.');
            Component c = Find(handler.Substring(0, dot));
            string name = handler.Substring(dot + 1);
            // A tap hands the pointer handlers (OnPointerDown, ...) their event data.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .First(x => x.Name == name && x.GetParameters().Count(p => p.ParameterType != typeof(PointerEventData)) == args.Length);
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0, a = 0; i < ps.Length; i++)
                values[i] = ps[i].ParameterType == typeof(PointerEventData) ? new PointerEventData() : Convert(args[a++], ps[i].ParameterType);
            object result = m.Invoke(m.IsStatic ? null : c, values);
            if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
            EngineHost.Frame();
            return result;
        }

        /// <summary>
        /// Another player of the room sends an RPC to the scene's network view (@NAME stands for a
        /// player; the other words are typed as the handler's parameters, else numbers and true/false as such).
        /// </summary>
        public static void Rpc(string from, string method, params string[] args)
        {
            PhotonPlayer sender = PhotonNetwork.otherPlayers.First(p => p.NickName == from);
            PhotonView view = Object.FindObjectOfType<PhotonView>();
            ParameterInfo[] ps = view.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods())
                .FirstOrDefault(m => m.Name == method && m.IsDefined(typeof(PunRPC), true) && m.GetParameters().Length == args.Length)?.GetParameters();
            object[] values = args.Select((a, n) => a.StartsWith("@") ? PhotonNetwork.playerList.First(p => p.NickName == a.Substring(1))
                : ps != null ? Convert(a, ps[n].ParameterType)
                : int.TryParse(a, out int i) ? i : float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f
                : bool.TryParse(a, out bool b) ? b : (object)a).ToArray();
            PhotonCloud.DeliverRpc(view, sender, method, values);
            EngineHost.Frame();
        }

        /// <summary>
        /// A room other players made (the first is its master), with the properties the game's own rooms carry;
        /// it shows in the room browser.
        /// </summary>
        public static Room RemoteRoom(string name, string mode, string map, string password, byte maxPlayers, params string[] players)
        {
            var properties = new ExitGames.Client.Photon.Hashtable { { "type", mode }, { "map", map }, { "Pass", password }, { "NoRotation", false }, { "MasterID", players[0] } };
            return PhotonCloud.CreateRemoteRoom(name, new RoomOptions { MaxPlayers = maxPlayers, CustomRoomProperties = properties,
                CustomRoomPropertiesForLobby = GameInfo.RoomKeys }, players);
        }

        /// <summary>Prints the RPCs the other players' clients received from this one since the last time (or those of one method).</summary>
        static void Sent(string method)
        {
            foreach (PhotonRpcRecord r in PhotonCloud.SentRpcs.Where(r => method == null || r.Method == method))
                Out.WriteLine(r + ": " + string.Join(", ", r.Args.Select(a => a is byte[] bytes ? bytes.Length + " bytes" : a)));
            PhotonCloud.SentRpcs.Clear();
        }

        /// <summary>Types into the input field on the object of that name (or Component.field), or drags its slider to the value.</summary>
        public static void Type(string target, string text)
        {
            object control;
            int dot = target.IndexOf('.');
            if (dot > 0)
            {
                Component owner = Find(target.Substring(0, dot));
                control = owner.GetType().GetField(target.Substring(dot + 1)).GetValue(owner);
            }
            else
                control = (object)Object.FindObjectsOfType<InputField>().FirstOrDefault(f => f.gameObject.name == target)
                    ?? Object.FindObjectsOfType<Slider>().First(f => f.gameObject.name == target);
            if (control is Slider slider)
                slider.value = float.Parse(text, CultureInfo.InvariantCulture);
            else
                ((InputField)control).text = text;
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void Key(string key)
        {
            var code = (KeyCode)Enum.Parse(typeof(KeyCode), key, true);
            Input.SetKey(code, true);
            EngineHost.Frame();
            Input.SetKey(code, false);
            EngineHost.Frame();
        }

        /// <summary>The texts a player sees: every active Text and input field with something in it.</summary>
        public static List<string> Texts(string filter = null)
        {
            var lines = new List<string>();
            foreach (Text t in Object.FindObjectsOfType<Text>())
                if (Showing(t.gameObject) && !string.IsNullOrEmpty(t.text))
                    lines.Add(t.gameObject.name + ": " + t.text);
            foreach (InputField f in Object.FindObjectsOfType<InputField>())
                if (Showing(f.gameObject) && !string.IsNullOrEmpty(f.text))
                    lines.Add(f.gameObject.name + " [" + f.text + "]");
            lines.Sort(StringComparer.Ordinal);
            return filter == null ? lines : lines.Where(l => l.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        /// <summary>The open panels and windows.</summary>
        public static List<string> Panels()
        {
            return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(g => Showing(g) && (g.name.EndsWith("Panel") || g.name.EndsWith("Window") || g.name.EndsWith("PanelGO")))
                .Select(g => g.name).OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        /// <summary>Active, and not hidden by a zero scale on the way up (the menu hides windows that way).</summary>
        static bool Showing(GameObject g)
        {
            if (!g.activeInHierarchy) return false;
            for (Transform t = g.transform; t != null; t = t.parent)
                if (t.localScale.x == 0) return false;
            return true;
        }

        /// <summary>The scene's component of that type; "Type#n" is the n-th one showing (from 1), for rows of a list.</summary>
        public static Component Find(string typeName)
        {
            string[] parts = typeName.Split('#');
            System.Type t = Inspector.GameAssembly.GetType(parts[0]) ?? typeof(PhotonView).Assembly.GetType(parts[0])
                ?? throw new ArgumentException("no component type " + parts[0]);
            if (parts.Length > 1)
                return Object.FindObjectsOfType(t).Cast<Component>().Where(c => Showing(c.gameObject)).ElementAt(int.Parse(parts[1]) - 1);
            return (Component)Object.FindObjectOfType(t) ?? throw new ArgumentException(typeName + " is not in the scene");
        }

        static object Convert(string s, System.Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            // Vectors and rotations are written as their numbers joined by commas.
            if (t == typeof(Vector3) || t == typeof(Quaternion))
            {
                float[] n = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return t == typeof(Vector3) ? (object)new Vector3(n[0], n[1], n[2]) : new Quaternion(n[0], n[1], n[2], n[3]);
            }
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static string[] Split(string line)
        {
            var words = new List<string>();
            var cur = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == ' ' && !quoted) { if (any) words.Add(cur.ToString()); cur.Clear(); any = false; }
                else { cur.Append(ch); any = true; }
            }
            if (any) words.Add(cur.ToString());
            return words.ToArray();
        }
    }
}
