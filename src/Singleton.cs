using UnityEngine;

/// <summary>
/// Instance is the scene's T; when there is none, a new object named after T is made to hold one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
