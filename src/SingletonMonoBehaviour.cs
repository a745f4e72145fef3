/*
 * Gives each subclass one lazily found instance. The first read of Instance locates it with
 * FindObjectOfType and runs InitIfNeeded. Awake logs any extra copy but does not destroy it.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
	private static T _instance;
	public static T Instance
	{
        get
        {
			if (_instance==null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
					_instance.InitIfNeeded();
				}
            }
			return _instance;
		}
	}

	protected sealed override void Awake()
	{
		if (this == SingletonMonoBehaviour<T>.Instance)
		{
			return;
		}
		Debug.LogError(typeof(T) + " is duplicated");
	}
}

public class MonoBehaviourWithInit : MonoBehaviour
{
	private bool _isInitialized;
	public void InitIfNeeded()
	{
		if (_isInitialized)
		{
			return;
		}
		// The flag is set only after Init returns, so an Init that throws leaves it unset and runs
		// again on the next call.
		Init();
		_isInitialized = true;
	}
	protected virtual void Init()
	{
	}
	protected virtual void Awake()
	{
	}
}
