/*
 * Instance searches the scene for an active T when none is cached, then caches what it finds,
 * which can be null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
} //class Singleton<T>
