// Stand-in for the game's Android ad SDK plugin (Java class com.obritra.sdk.U3dPlugin). No ad is
// shown: it answers from the statuses that the start or a test gives it.
using System.Collections.Generic;
using System.Text.Json;
using com.unity3d.player;
using UnityEngine;

namespace com.obritra.sdk
{
    public static class U3dPlugin
    {
        /// <summary>Status of each id; an id not here answers "0".</summary>
        public static readonly Dictionary<string, string> States = new Dictionary<string, string>();
        /// <summary>The banner interval reported with each state.</summary>
        public static string TimeInterval = "";
        /// <summary>The ids the game asked to show, in order.</summary>
        public static readonly List<string> Calls = new List<string>();

        public static string U3dCallIOSBackString(string id, string arg1, string arg2)
        {
            return States.TryGetValue(id, out var state) ? state : "0";
        }

        /// <summary>Shows the ad or does the action, then answers with the same id; "111" quits.</summary>
        public static void U3dCallIOS(string id, string arg1, string arg2)
        {
            Debug.Log("U3dPlugin: show " + id);
            Calls.Add(id);
            if (id == "111")
                Application.Quit();
            else
                UnityPlayer.UnitySendMessage("UnityCallSDK", "SDKCallU3D", id);
        }

        public static string getAndRe(string id, string arg1, string arg2)
        {
            var reply = new { id, state = U3dCallIOSBackString(id, arg1, arg2), timeInterval = TimeInterval };
            UnityPlayer.UnitySendMessage("UnityCallSDK", "ThreadGetState", JsonSerializer.Serialize(reply));
            return "";
        }

        public static void getGameProgress(string funcName, string arg1, string arg2, string arg3, string arg4)
        {
            Debug.Log("U3dPlugin: progress " + funcName + " " + arg1 + " " + arg2 + " " + arg3 + " " + arg4);
        }
    }
}
