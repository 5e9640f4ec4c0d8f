// Not part of Unity: the host side of the engine stand-in. It holds the one loaded scene, runs its frames
// (Start, Update, Invoke, then Destroy and the level load at the frame's end), calls OnEnable and
// OnDisable as behaviours become live or stop being live, and prints what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static float time;
		static bool building;
		static object pendingLevel;

		/// <summary>Set by the start: makes the objects of a level (a number or a scene name).</summary>
		public static Action<object> LevelBuilder;
		public static object Level { get; private set; }

		public static void Print(string line) => Console.WriteLine(line);

		internal static IEnumerable<GameObject> Live() => scene.Where(g => g.activeInHierarchy);

		internal static void RequestLevel(object level) => pendingLevel = level;

		/// <summary>Unloads the scene (OnDisable), builds the level and enables what is live in it.</summary>
		public static void LoadLevel(object level)
		{
			foreach (var root in scene.Where(g => g.transform.parent is null).ToList()) DestroyNow(root);
			scene.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			Level = level;
			building = true;
			try { LevelBuilder(level); }
			finally { building = false; }
			foreach (var root in scene.Where(g => g.transform.parent is null).ToList()) Refresh(root);
			Print("level " + level + " loaded");
		}

		/// <summary>One frame; input, such as a tap, is taken after the Start calls, before Update.</summary>
		public static void Frame(float deltaTime, Action input = null)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			var behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
			foreach (var b in behaviours.Where(b => !b.started && b.live))
			{
				b.started = true;
				Call(b, "Start");
			}
			input?.Invoke();
			foreach (var b in behaviours.Where(b => b.started && b.live)) Call(b, "Update");
			foreach (var due in invokes.Where(i => i.due <= time).ToList())
			{
				invokes.Remove(due);
				if (!due.target.destroyed) Call(due.target, due.method);
			}
			var doomed = destroyQueue.ToList();
			destroyQueue.Clear();
			doomed.ForEach(DestroyNow);
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is Behaviour { live: true } b) { b.live = false; Call(b, "OnDisable"); }
				return;
			}
			var go = (GameObject)obj;
			var all = go.transform.Walk().Select(t => t.gameObject).ToList();
			all.ForEach(g => g.destroyed = true);
			Refresh(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (var g in all)
			{
				g.components.ForEach(x => x.destroyed = true);
				scene.Remove(g);
			}
		}

		/// <summary>Calls OnEnable or OnDisable on each behaviour under root whose liveness changed.</summary>
		internal static void Refresh(GameObject root)
		{
			if (building || root is null) return;
			foreach (var t in root.transform.Walk())
				foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList())
				{
					bool now = b.enabled && t.gameObject.activeInHierarchy;
					if (now == b.live) continue;
					b.live = now;
					Call(b, now ? "OnEnable" : "OnDisable");
				}
		}

		/// <summary>Calls the method, whatever its access, on the object's enabled MonoBehaviours.</summary>
		internal static void Send(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
			{
				var m = (value != null ? Method(b.GetType(), method, 1) : null) ?? Method(b.GetType(), method, 0);
				if (m == null) continue;
				received = true;
				Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received) Print("SendMessage " + method + " has no receiver!");
		}

		static void Call(Component target, string method)
		{
			var m = Method(target.GetType(), method, 0);
			if (m != null) Call(target, m, null);
		}

		// An exception in a script's callback is printed and the frame goes on, as in the engine.
		static void Call(Component target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (Exception e)
			{
				var inner = e is TargetInvocationException { InnerException: { } i } ? i : e;
				Print("exception in " + target.GetType().Name + "." + m.Name + ": " + inner.GetType().Name + ": " + inner.Message);
			}
		}

		static MethodInfo Method(Type type, string name, int parameters)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) return m;
			return null;
		}
	}
}
