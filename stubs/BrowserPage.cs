// Stand-in for the web page behind Application.ExternalCall in the web build. It answers, in the
// next frame, by SendMessage to the game object the host names. Sign-in is not rebuilt: the host
// names the signed-in player, or nobody.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class BrowserPage
    {
        const string Waiting = "waiting23131232321312342";
        static readonly List<(string method, string value)> answers = new List<(string, string)>();
        public static string Target = "webplayer";
        public static string SignedInPlayer;
        /// <summary>The sections last saved (what pedirData hands back).</summary>
        public static string Record = "";
        public static string Session;
        public static readonly List<string> Calls = new List<string>();

        internal static void Reset() { answers.Clear(); Calls.Clear(); Target = "webplayer"; SignedInPlayer = null; Record = ""; Session = null; }

        internal static void Call(string function, string arg)
        {
            Calls.Add(function + "(" + arg + ")");
            string[] parts = arg.Split(new[] { "&&&" }, 2, System.StringSplitOptions.None);
            string rest = parts.Length > 1 ? parts[1] : "";
            switch (function)
            {
                case "logeo": answers.Add(("logeo", SignedInPlayer ?? Waiting)); break;
                case "actualizarHash": Session = rest; answers.Add(("actualizarDatos", SignedInPlayer)); break;
                case "pedirData": answers.Add(("actualizarDatos", rest == Session ? Record : "desconected")); break;
                case "actualizarDataUnity":
                    bool ok = parts[0] == Session;
                    if (ok) Record = rest;
                    answers.Add(("actualizarDatos", ok ? "ok" : "desconected"));
                    break;
            }
        }

        internal static void Deliver()
        {
            var now = new List<(string, string)>(answers);
            answers.Clear();
            foreach (var (method, value) in now) GameObject.Find(Target)?.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
