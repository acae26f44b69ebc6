using UnityEngine;

/// <summary>
/// The scene's one instance of T. Asked for before its Awake, it is found in the scene; Init runs
/// once, from Awake or from the first Instance, whichever comes first.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    private bool _isInitialized;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();

                if (_instance != null)
                {
                    _instance.InitOnce();
                }
            }

            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = (T)this;
        }

        InitOnce();
    }

    private void InitOnce()
    {
        if (!_isInitialized)
        {
            _isInitialized = true;
            Init();
        }
    }

    public virtual void Init()
    {
    }
}
