/*
 * Each Awake sets the static Instance, so the last one awakened wins.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    public virtual void Awake()
    {
        Instance = this as T;
    }
}
