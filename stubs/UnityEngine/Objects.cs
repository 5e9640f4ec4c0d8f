// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): not Unity. Only the members that src/ calls and the start
// needs; the scene and its frames are run by EngineHost.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) EngineHost.destroyQueue.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Component =>
			EngineHost.Live().SelectMany(go => go.components.OfType<T>()).ToArray();

		static bool Gone(Object o) => o is null || o.destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		/// <summary>A RectTransform among the types makes it a UI object; the others are added.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			// Only a RectTransform or a Transform is made, and every other type given is ignored,
			// unlike Unity, which adds each listed component.
			var t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			t.gameObject = this;
			components.Add(t);
			EngineHost.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public bool active => activeInHierarchy;

		public void SetActive(bool value)
		{
			activeSelf = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			EngineHost.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() where T : Component =>
			transform.Walk().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

		public void SendMessage(string methodName, object value = null) => EngineHost.Send(this, methodName, value);

		/// <summary>
		/// Matches the whole name only, unlike Unity, whose Find also accepts a hierarchy path with
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		/// <summary>Whether OnEnable has run and OnDisable not since.</summary>
		internal bool live;

		public bool enabled
		{
			get => _enabled;
			set { _enabled = value; EngineHost.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, EngineHost.time + time));

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		/// <summary>Setting it keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				var p = position;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p;
				EngineHost.Refresh(gameObject);
			}
		}

		public Vector3 position
		{
			// Adds up the parents' positions only, unlike Unity, which also applies each parent's
			// rotation and scale.
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}

		public Vector3 forward
		{
			get
			{
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
			}
		}

		public void Rotate(Vector3 eulers) => eulerAngles += eulers;

		/// <summary>A direct child by name.</summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		internal IEnumerable<Transform> Walk() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Walk()));
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
