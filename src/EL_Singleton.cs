/*
 * The first instance to Awake runs Initialize, survives scene loads and is returned by
 * GetInstance, while later copies destroy their own GameObject.
 */
using UnityEngine;


public abstract class EL_Singleton<T> : MonoBehaviour
  where T : EL_Singleton<T>
{
	static T	sInstance;
	
	public static T	GetInstance()
	{
		return sInstance;
	}

	void Awake ()
	{
		if( sInstance != null && sInstance != this as T)
		{
			DestroyObject( gameObject );
			return;
		}

		Initialize();

		DontDestroyOnLoad( gameObject );

		sInstance = this as T;
	}

	protected abstract void Initialize();
}
