/*
 * Start sets Test2.cb to an empty handler, so each later Test2.test call passes its string to a
 * lambda that does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Test : MonoBehaviour
{
    private static Action<string> aa;

    // Use this for initialization
    void Start ()
    {
        Test2.cb = (str) =>
        {
        };

    }
}

public class Test2
{
    public static Action<string> cb;

    public static void test(string str)
    {
        if (cb != null)
        {
            cb(str);
        }
    }
}
