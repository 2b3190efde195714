// Stand-in for the Tianti analytics SDK: each call writes one line naming the call and its arguments.
using UnityEngine;

namespace Tianti
{
    public static class AppLogger
    {
        static void Write(string call, params object[] args) => Debug.Log("AppLogger." + call + "(" + string.Join(", ", args) + ")");
        public static void init(string appKey, string channel) => Write("init", appKey, channel);
        public static void onSubStart(string level) => Write("onSubStart", level);
        public static void onSubEnd(string level) => Write("onSubEnd", level);
        public static void onReward(string reason, int amount, string level) => Write("onReward", reason, amount, level);
        public static void onPassFail(bool passed) => Write("onPassFail", passed);
        public static void onEvent(string eventName, string level) => Write("onEvent", eventName, level);
    }
}
