/*
 * Passes log calls to Unity's Debug only while m_OpenDeBug is true, so all output is off by
 * default.
 */
using UnityEngine;
public class DeBug
{
    /// <summary>
    /// Static, so this single switch controls every caller.
    /// </summary>
    public static bool m_OpenDeBug = false;    
    public static void LogError(string str)
    {
        if (m_OpenDeBug)
        {   
            Debug.LogError(str);
        }
    }   
    public static void LogError(int intstr)
    {
        if (m_OpenDeBug)
        {
            Debug.LogError(intstr);
        }
    }    

    public static void LogError(float floatstr)
    {
        if (m_OpenDeBug)
        {
            Debug.LogError(floatstr);
        }
    }

    public static void Log(string str)
    {
        if (m_OpenDeBug)
        {
            Debug.Log(str);
        }
    }
}
