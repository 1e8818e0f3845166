// Stand-in for Unity's engine (plain, not Unity rebuilt): MonoBehaviour, with its messages found by name, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _onEnabled;
		internal bool _started;

		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The instance method of that name (public or private, base classes included) taking at most one argument.</summary>
		internal static MethodInfo findMethod(Type type, string name)
		{
			MethodInfo found;
			if (_methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			_methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls the message if this behaviour has it; an IEnumerator result runs as a coroutine.</summary>
		internal void call(string message, object arg = null)
		{
			MethodInfo m = findMethod(GetType(), message);
			if (m == null) return;
			object result;
			try { result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { EngineHost.logException(e.InnerException); return; }
			if (result is IEnumerator) StartCoroutine((IEnumerator)result);
		}

		internal void refreshEnabled()
		{
			if (!_awoken || _destroyed || !gameObject.activeInHierarchy) return;
			if (_enabled && !_onEnabled) { _onEnabled = true; call("OnEnable"); }
			else if (!_enabled && _onEnabled) { _onEnabled = false; call("OnDisable"); }
		}

		public static void print(object message) { Debug.Log(message); }

		#region coroutines
		public Coroutine StartCoroutine(IEnumerator routine) { return start(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = findMethod(GetType(), methodName);
			IEnumerator routine = m == null || m.GetParameters().Length != 0 ? null : m.Invoke(this, null) as IEnumerator;
			if (routine == null)
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return start(routine, methodName);
		}

		private Coroutine start(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, name);
			EngineHost._coroutines.Add(c);
			c.step();
			return c;
		}

		/// <summary>Stops the coroutines this behaviour started by that name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineHost._coroutines)
				if (c._owner == (object)this && c._name == methodName) c._done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineHost._coroutines)
				if (c._owner == (object)this) c._done = true;
		}
		#endregion

		#region invoke
		internal sealed class Invocation
		{
			internal MonoBehaviour _owner;
			internal string _name;
			internal double _at;
		}

		/// <summary>Calls the method of that name after time scaled seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			// A name with no matching method is dropped silently when its time comes, while Unity
			// logs that the method couldn't be called.
			EngineHost._invokes.Add(new Invocation { _owner = this, _name = methodName, _at = Time._time + time });
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost._invokes.RemoveAll(i => i._owner == (object)this && i._name == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			foreach (Invocation i in EngineHost._invokes)
				if (i._owner == (object)this && i._name == methodName) return true;
			return false;
		}
		#endregion
	}
}
