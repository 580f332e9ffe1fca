// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat): a small working replacement written
// from this project's calls, not the toolkit's code. The obscured types hold their plain value
// (nothing is kept encrypted here), ObscuredPrefs keeps typed values in memory, and the cheating
// detector starts but never fires.
using System;
using System.Collections.Generic;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        public int hiddenValue;
        public static implicit operator ObscuredInt(int value) => new ObscuredInt { hiddenValue = value };
        public static implicit operator int(ObscuredInt value) => value.hiddenValue;
        public override string ToString() => hiddenValue.ToString();
    }

    [Serializable]
    public struct ObscuredBool
    {
        public bool hiddenValue;
        public static implicit operator ObscuredBool(bool value) => new ObscuredBool { hiddenValue = value };
        public static implicit operator bool(ObscuredBool value) => value.hiddenValue;
        public override string ToString() => hiddenValue.ToString();
    }

    [Serializable]
    public class ObscuredString
    {
        public string hiddenValue;
        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString { hiddenValue = value };
        public static implicit operator string(ObscuredString value) => value?.hiddenValue;
        public override string ToString() => hiddenValue;
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// Values last only while this process runs, unlike the toolkit's ObscuredPrefs, which
        /// stores them through Unity's PlayerPrefs so they survive a restart.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Nothing in this stub ever invokes this, while the toolkit calls it when it finds saved
        /// data altered outside ObscuredPrefs.
        /// </summary>
        public static Action onAlterationDetected;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool GetBool(string key, bool defaultValue = false) => values.TryGetValue(key, out object v) && v is bool b ? b : defaultValue;
        public static void SetBool(string key, bool value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        public static bool IsRunning { get; private set; }
        /// <summary>
        /// The callback is dropped, not stored, so no later call could reach it.
        /// </summary>
        public static void StartDetection(Action callback) => IsRunning = true;
    }
}
