// Stand-in for the Umeng analytics SDK: prints the start call and keeps nothing.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Console.WriteLine("analytics: umeng start " + channelId);
        }
    }
}
