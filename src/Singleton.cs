/*
 * Gives each T a lazily found shared instance. The first read of Instance searches the scene with
 * FindObjectOfType and caches the result. If nothing is found, the search is retried on the next
 * read.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T:MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get {
			if (instance == null)  {

                instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
