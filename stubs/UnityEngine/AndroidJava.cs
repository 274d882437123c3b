// Stand-in for the Unity engine: AndroidJavaObject, AndroidJavaClass and AndroidJavaRunnable, the
// bridge to an Android device's Java VM. There is no Java VM here (the stand-in is the desktop
// player), so this is a plain stand-in that lets the code run: each call, field read or runnable
// handed over does nothing but log (with its arguments) that no Android runtime is present, and a call that returns a
// value gives the default of the asked type (null for an object).
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			NoRuntime("new " + className);
		}

		// For AndroidJavaClass: a class, not a new instance.
		internal AndroidJavaObject(string className, bool isClass)
		{
			m_ClassName = className;
		}

		public void Call(string methodName, params object[] args) { NoRuntime(m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			NoRuntime(m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args) { NoRuntime(m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			NoRuntime(m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			NoRuntime(m_ClassName + "." + fieldName);
			return default(FieldType);
		}

		public void Dispose() { }

		internal static void NoRuntime(string what)
		{
			Debug.Log("AndroidJava: " + what + " not run: no Android runtime is present.");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
			NoRuntime("class " + className);
		}
	}
}
