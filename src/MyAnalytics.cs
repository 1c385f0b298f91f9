/*
 * Sends a reached level as a "LevelNumber" analytics event with one "Level" entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class MyAnalytics : MonoBehaviour {

    void SendLevelNumber(int level)
    {
        Analytics.CustomEvent("LevelNumber", new Dictionary<string, object> { { "Level", level } });
    }
}
