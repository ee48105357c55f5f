// A plain stand-in for the Unity engine: objects, components, transforms and coroutines, with only
// the members that the game's scripts and the host that lays out its scenes use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class SerializeField : Attribute {
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}

	/// <summary>
	/// A destroyed object compares equal to null and converts to false, as in Unity.
	/// </summary>
	public class Object {

		internal bool destroyed;

		public string name { get; set; }

		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !(o is null || o.destroyed);

		public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) => Engine.toDestroy.Add(o);

		public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;

		/// <summary>
		/// Puts a copy of the object, with copies of its components, into the active scene.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.Add(clone);
			}
			copy.SetActive(original.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; }

		public GameObject(string name) : this(name, true) {
		}

		GameObject(string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
				Engine.objects.Add(this);
		}

		/// <summary>
		/// An object kept as an asset, outside every scene, for Instantiate to copy.
		/// </summary>
		public static GameObject CreatePrefab(string name) => new GameObject(name, false);

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T { gameObject = this });

		internal Component Add(Component c) {
			components.Add(c);
			if (c is MonoBehaviour b)
				Engine.toAwake.Add(b);
			return c;
		}

		/// <summary>
		/// Sees only active objects in the scene.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	/// <summary>
	/// Nothing rotates, so a child's world position follows only its parent's position and scale.
	/// </summary>
	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get; private set; }

		internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 offset = value - parent.position, scale = parent.lossyScale;
					localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			parent = newParent;
			if (worldPositionStays)
				position = world;
		}

		public void Translate(Vector3 translation) => position += translation;
	}

	public class MonoBehaviour : Component {

		/// <summary>
		/// Runs the routine at once up to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			return c;
		}
	}

	public sealed class Coroutine {

		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		int yieldFrame;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Stopped => !owner;

		internal bool Due => Time.frameCount > yieldFrame && Time.time + 0.0001f >= resumeAt;

		internal void Step() {
			if (!routine.MoveNext())
				return;
			yieldFrame = Time.frameCount;
			resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			Engine.coroutines.Add(this);
		}
	}

	public class WaitForSeconds {

		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
