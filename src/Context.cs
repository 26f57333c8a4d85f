/*
 * Start-up of the app, run by the start scene before the main menu loads. Every scene uses the
 * DataController, which lives across scene loads; when no scene holds one yet, Init makes it from
 * its prefab in Resources, and its Awake loads the profile and starts the services.
 */
using UnityEngine;

public static class Context
{
    private const string PATH_DATA_CONTROLLER = "DataController";

    public static void Init()
    {
        if (DataController.instance != null)
        {
            return;
        }

        GameObject prefab = Resources.Load(PATH_DATA_CONTROLLER, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("Context: no DataController in the scene or at Resources/" + PATH_DATA_CONTROLLER);
            return;
        }
        Object.Instantiate(prefab);
    }
}
