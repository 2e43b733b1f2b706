using UnityEngine;

/// <summary>
/// Plain singleton: the single T is made the first time Instance is read.
/// </summary>
public class SingletonBase<T> where T : class, new()
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new T();
			}
			return instance;
		}
	}
}
