/*
 * Base class giving T a lazily found instance: the first read of Instance searches the scene with
 * FindObjectOfType and caches the result; if none is found it returns null.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    #region Global Access Methods
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
    #endregion
}
