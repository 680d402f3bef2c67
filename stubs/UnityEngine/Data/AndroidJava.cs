// Stand-in for the Unity engine's Android bridge: there is no Java here, so calls answer defaults
// and runOnUiThread runs its runnable at once.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable runnable)
			{
				runnable();
			}
		}

		public T GetStatic<T>(string fieldName) => Answer<T>();
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>();

		static T Answer<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}
	}
}
