// Stand-in for the Unity engine (UnityEngine.AndroidJavaObject, AndroidJavaClass): the phone's Java side.
// UnityPlayer's "currentActivity" stands for the activity with its ad and billing SDKs: each call on it is
// recorded in Engine.ActivityCalls as "method(arg1, arg2)". It answers nothing.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        bool isActivity;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            if (isActivity)
                Engine.ActivityCalls.Add(methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("android.app.Activity") { isActivity = true };
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
