// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaProxy). There is
// no Java here: UnityPlayer.currentActivity is the host stand-in that the start set up, or null.
using System.Reflection;

namespace UnityEngine
{
	public abstract class AndroidJavaObject
	{
		public abstract void Call(string methodName, params object[] args);
	}

	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)Activity.current;
		}
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}

		// The host calls the proxy's method of that name, private ones too.
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return null;
		}
	}
}
