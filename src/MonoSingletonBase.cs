using UnityEngine;

/// <summary>
/// Behaviour singleton: Instance is the scene's T, or a new GameObject carrying a T when the scene
/// has none. A destroyed T (a scene change) counts as none.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
