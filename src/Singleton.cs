/*
 * A component with one global instance. Instance returns the instance that woke last, else one
 * found in the loaded scenes, else a new object made for it. A made object is kept across scene
 * loads, since nothing in a scene holds it; when a scene brings its own instance, that one takes
 * over and the made one is destroyed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
    private static T instance;
    private static bool isMadeByInstance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<T>();
                    isMadeByInstance = true;
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance == this)
        {
            return;
        }
        if (instance != null && isMadeByInstance)
        {
            Destroy(instance.gameObject);
        }
        instance = this as T;
        isMadeByInstance = false;
    }
}
