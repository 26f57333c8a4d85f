// Stand-in for the analytics services (Firebase Analytics, Facebook): each event and user property
// is written to the log.
using System.Text;
using UnityEngine;

public static class AnalyticsLog
{
    // parameterNamesAndValues alternate name, value, name, value...
    public static void LogEvent(string name, params object[] parameterNamesAndValues)
    {
        StringBuilder line = new StringBuilder(name);
        if (parameterNamesAndValues != null)
        {
            for (int i = 0; i < parameterNamesAndValues.Length; i += 2)
            {
                line.Append(i == 0 ? " " : ", ").Append(parameterNamesAndValues[i]);
                if (i + 1 < parameterNamesAndValues.Length)
                    line.Append('=').Append(parameterNamesAndValues[i + 1]);
            }
        }
        Record("event " + line);
    }

    public static void SetUserProperty(string name, string value)
    {
        Record("user property " + name + "=" + value);
    }

    private static void Record(string entry)
    {
        Debug.Log("Analytics: " + entry);
    }
}
