// Stand-ins for the two analytics SDKs, TalkingDataGA and Umeng.Analytics: they send nothing and
// report the session's start or end on the console.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelId) => Engine.Report($"TalkingDataGA: session started ({appID}, {channelId})");
    public static void OnEnd() => Engine.Report("TalkingDataGA: session ended");
}

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Engine.Report($"Umeng.Analytics: session started ({appKey}, {channelId})");
    }
}
