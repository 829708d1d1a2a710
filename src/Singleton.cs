using UnityEngine;

/// Singleton pattern for Unity Monobehaviour.
/// inherit to turn your class into singleton.
/// ie : public class MyClass : Singleton <MyClass> {}
public abstract class Singleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    [Header("Singleton")]
    [SerializeField]
    private bool m_DoNotDestroyGameObjectOnLoad;

    /// Access singleton instance through this propriety.
    public static T Instance
    {
        get
        {
            // Null before the first Awake.
            return _instance;
        }
    }

    // Use this for initialization
    protected virtual void Awake()
    {
        // The first Awake to run keeps the instance; any later copy destroys its whole GameObject,
        // not just this component.
        if (_instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this as T;
        }

        if (m_DoNotDestroyGameObjectOnLoad)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
