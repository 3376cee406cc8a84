/*
 * Lazy singleton base: Instance returns the cached object, otherwise takes the first one found in
 * the scene, logs an error when several exist, and creates a new GameObject named after the type
 * when none exists.
 */
using UnityEngine;


public class MonoBehaviourSingleton<T> : MonoBehaviour where T : Component
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			// Unity's null check also treats a destroyed instance as null, so a fresh lookup
			// follows.
			if (_instance == null)
			{
				T[] instances = Object.FindObjectsOfType(typeof(T)) as T[];
				if (instances.Length > 0)
				{
					_instance = instances[0];
				}
				if (instances.Length > 1)
				{
					Debug.LogError("There is more than one " + typeof(T).Name + " in the scene.");
				}
				if (_instance == null)
				{
					GameObject obj = new GameObject();
					_instance = obj.AddComponent<T>();
					obj.name = typeof(T).Name;
				}
			}
			return _instance;
		}
	}
}
