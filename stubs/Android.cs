// Stand-in for Unity's bridge to Java (AndroidJavaClass, AndroidJavaObject) as the ad SDK bridge
// uses it. The Android side is an ad service, which is not rebuilt: each call is printed as
// "Android: METHOD(ARGS)" and kept in order. It answers nothing; the host answers as the SDK would,
// by SendMessage to the object "UnLockSDKController".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made, in order, as "METHOD(ARGS)" (not in Unity).</summary>
        public static readonly List<string> Calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("Android: " + call);
        }

        /// <summary>Releases the Java handle; the stand-in holds none.</summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
