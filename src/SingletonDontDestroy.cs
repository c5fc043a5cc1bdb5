using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// Base of every adapter: the last instance to wake is the static Instance, and its
	/// GameObject is kept across scene loads.
	/// </summary>
	public class SingletonDontDestroy<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T s_instance;

		public static T Instance
		{
			get
			{
				return s_instance;
			}
		}

		protected virtual void Awake()
		{
			Debug.Log("SingletonDontDestroy::Awake() > " + typeof(T).Name);

			s_instance = this as T;
			DontDestroyOnLoad(gameObject);
		}
	}
}
