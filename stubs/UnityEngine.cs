// Stand-in for Unity's engine (UnityEngine), which can't run here: only the members that the
// plug-in and its example call. AddComponent wakes the component as Unity does; Debug.Log
// writes to the console and tells Application.logMessageReceived.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static void DontDestroyOnLoad(Object target)
		{
			// In this stub it only logs; Unity keeps the target's object when a new scene loads.
			Debug.Log("Object::DontDestroyOnLoad()");
		}
	}

	public class GameObject : Object
	{
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;

			MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(awake != null)
				awake.Invoke(component, null);

			return component;
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public enum LogType
	{
		Log
	}

	public class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void Tell(string condition)
		{
			LogCallback callback = logMessageReceived;
			if(callback != null)
				callback(condition, "", LogType.Log);
		}
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Application.Tell(message.ToString());
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here; Unity's AddComponent also adds the named component when it is
		/// missing.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}
