/*
 * Base of the game's MonoBehaviour singletons (RH_S_MaincoreHelper, RH_SingletonTest). Instance
 * finds the one component of type T in the scene, or else creates a GameObject named after T,
 * adds T to it and keeps it across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    GameObject singleton = new GameObject("(Singleton) " + typeof(T).Name);
                    _instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(singleton);
                }
            }

            return _instance;
        }
    }
}
