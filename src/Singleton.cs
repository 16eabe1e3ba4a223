using UnityEngine;

/// <summary>
/// Gives the one T; it is made on a new GameObject when none exists yet.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T instance_;

    public static T Instance {
        get {
            if (instance_ == null) {
                instance_ = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance_;
        }
    }
}
