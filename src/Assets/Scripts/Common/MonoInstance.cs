using UnityEngine;

/// <summary>
/// Base of the scene singletons: the component sets itself as the one instance when it wakes.
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance;

    public virtual void Awake()
    {
        instance = this as T;
    }
}
