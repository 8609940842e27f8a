// Stand-in for Unity's Android bridge (engine not here): there is no Android here, calls do nothing and return defaults (Java objects come back inert).
using System;

#pragma warning disable CS8981

namespace UnityEngine
{
	public struct jvalue
	{
		public IntPtr l;
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Inert<T>();
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => Inert<T>();
		public T Get<T>(string fieldName) => Inert<T>();
		public T GetStatic<T>(string fieldName) => Inert<T>();
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		public void Dispose() { }

		static T Inert<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default(T);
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
