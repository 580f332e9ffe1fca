// Stand-in for the Android native plug-in's Google Play sign-in (GooglePlayConnection,
// GooglePlayManager): a plain stand-in, not the plug-in's code. Signed in with the account named by
// the environment variable GOOGLE_PLAY_ACCOUNT when it is set, else disconnected.
using System;

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_CONNECTED,
    STATE_DISCONNECTED,
    STATE_CONNECTING
}

public static class GooglePlayConnection
{
    public static GPConnectionState State =>
        string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT"))
            ? GPConnectionState.STATE_DISCONNECTED : GPConnectionState.STATE_CONNECTED;
}

public class GooglePlayManager
{
    public string currentAccount => Environment.GetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT") ?? string.Empty;
}

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }
}
