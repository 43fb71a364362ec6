using UnityEngine;

// One live instance of T, found in the scene or made on first use; it survives scene loads.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				Object.DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}
}

// The same, but it belongs to its scene and goes with it; a destroyed one is looked up again.
public class SingletonDestroy<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
