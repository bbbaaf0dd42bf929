// Stand-in for Unity's remote settings service: ForceUpdate reads key=value lines from the file that the
// environment variable REMOTE_SETTINGS names, when it is set, then raises Updated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine;

public static class RemoteSettings
{
    static readonly Dictionary<string, string> values = new();

    public static event Action Updated;

    public static void ForceUpdate()
    {
        values.Clear();
        var file = Environment.GetEnvironmentVariable("REMOTE_SETTINGS");
        if (!string.IsNullOrEmpty(file))
            foreach (var line in File.ReadAllLines(file))
            {
                var pair = line.Split('=', 2);
                if (pair.Length == 2) values[pair[0].Trim()] = pair[1].Trim();
            }
        // Updated is raised here within the ForceUpdate call, while Unity raises it once the
        // settings arrive from the server.
        Updated?.Invoke();
    }

    public static bool GetBool(string key, bool defaultValue) => values.TryGetValue(key, out var v) && bool.TryParse(v, out var b) ? b : defaultValue;
    public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue) =>
        values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
    public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
}
