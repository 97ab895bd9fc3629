// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject): a device stand-in.
// There is no Java VM: an object records the calls made on it, so an Intent keeps its action, type
// and extras, and the activity keeps the intents started from it (AndroidDevice.startedActivities).
// Written from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        /// <summary>Every intent passed to startActivity, in order.</summary>
        public static readonly List<AndroidJavaObject> startedActivities = new List<AndroidJavaObject>();
        internal static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
    }

    public class AndroidJavaObject
    {
        public readonly string className;
        public string action, type;
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string method, params object[] args) => Call<object>(method, args);
        public T Call<T>(string method, params object[] args)
        {
            switch (method)
            {
                case "setAction": action = (string)args[0]; break;
                case "setType": type = (string)args[0]; break;
                case "putExtra": extras[(string)args[0]] = args[1]; break;
                case "startActivity": AndroidDevice.startedActivities.Add((AndroidJavaObject)args[0]); break;
                default: throw new NotSupportedException(className + "." + method + " is not in the device stand-in");
            }
            return this is T self ? self : default;
        }

        public T GetStatic<T>(string field)
        {
            object v = field == "currentActivity" ? AndroidDevice.currentActivity
                : className == "android.content.Intent" ? "android.intent." + (field.StartsWith("ACTION_") ? "action." + field.Substring(7) : "extra." + field.Substring(6))
                : throw new NotSupportedException(className + "." + field + " is not in the device stand-in");
            return (T)v;
        }

    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
