// Stand-in for Unity's Time, Application, Screen, Input and Debug, the SystemLanguage and NetworkReachability enums and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Each Engine.Frame is 1/60 s of real time; game time moves by that times timeScale. Inside
    /// FixedUpdate deltaTime is fixedDeltaTime.
    /// </summary>
    public static class Time
    {
        const float FrameSeconds = 1f / 60f;
        static float s_TimeScale = 1f;
        static float s_DeltaTime;
        static double s_Time;
        static double s_RealTime;
        internal static bool s_InFixedStep;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        /// <summary>
        /// The default is 1/60 s, unlike Unity, whose default fixed timestep is 0.02 s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = FrameSeconds;
        public static float time => (float)s_Time;
        public static float realtimeSinceStartup => (float)s_RealTime;
        public static int renderedFrameCount { get; private set; }

        internal static void BeginFrame()
        {
            s_DeltaTime = FrameSeconds * s_TimeScale;
            s_Time += s_DeltaTime;
            s_RealTime += FrameSeconds;
            renderedFrameCount++;
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            s_DeltaTime = 0f;
            s_Time = 0;
            s_RealTime = 0;
            s_InFixedStep = false;
            fixedDeltaTime = FrameSeconds;
            renderedFrameCount = 0;
        }
    }

    public enum SystemLanguage
    {
        /// <summary>
        /// Only two members, numbered 0 and 1, unlike Unity's enum, which lists many more languages
        /// with other numbers, so casts to int differ.
        /// </summary>
        Chinese, English
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>
        /// Settable; the folder is made when read, as Unity guarantees it exists.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Every URL OpenURL was given, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("url: " + url);
            OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            // The program keeps running after this, unlike a Unity player, which closes.
            Console.Out.WriteLine("quit");
        }

        internal static void Reset()
        {
            OpenedURLs.Clear();
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    /// <summary>
    /// Everything is printed to Console.Out, one message a line.
    /// </summary>
    public static class Debug
    {
        static void Write(object message) => Console.Out.WriteLine(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));

        public static void Log(object message) => Write(message);
        public static void LogError(object message) => Write(message);
        public static void LogFormat(string format, params object[] args) => Write(string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogException(Exception exception) => Write("exception: " + exception);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
