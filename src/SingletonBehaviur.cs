using UnityEngine;

/// <summary>
/// Instance is the one of this scene: set on Awake.
/// </summary>
public class SingletonBehaviur<T> : MonoBehaviour where T : SingletonBehaviur<T>
{
    public static T Instance { get; private set; }

    protected void Awake()
    {
        Instance = (T)this;
    }
}
