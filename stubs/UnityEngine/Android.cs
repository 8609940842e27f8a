// Stand-in for Unity's Android bridge (engine not here): there is no Android here, each call is written to the log (class, method, plain arguments) and returns a default (Java objects come back inert).
using System;

#pragma warning disable CS8981

namespace UnityEngine
{
	public struct jvalue { }

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		/// <summary>
		/// No Java object is made here, while Unity's constructor creates one and throws when the
		/// class can't be found.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) => Log(methodName, args);
		public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return Inert<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) => Log(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Inert<T>(methodName); }
		public T GetStatic<T>(string fieldName) => Inert<T>(fieldName);
		/// <summary>
		/// Unity gives the JNI references of the object and of its class; here both are always
		/// IntPtr.Zero.
		/// </summary>
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		public void Dispose() { }

		void Log(string methodName, object[] args) => Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, a => a is AndroidJavaObject o ? o.className : a)) + ")");

		T Inert<T>(string member) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => IntPtr.Zero;
		public static jvalue[] CreateJNIArgArray(object[] args) => new jvalue[args.Length];
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => IntPtr.Zero;
	}
}
