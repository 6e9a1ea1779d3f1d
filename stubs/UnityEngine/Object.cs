// Stand-in for the Unity engine (Unity 4 API): the scene graph, components and Object's rules.
// Only what the game's scripts and the host call; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : IsNull(this) && o == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>A GameObject goes at the end of the frame; a component is removed from its object.</summary>
		public static void Destroy(Object o)
		{
			if (IsNull(o)) return;
			if (o is GameObject go) Engine.destroyQueue.Add(go);
			else if (o is Component c) Engine.componentQueue.Add(c);
		}
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		/// <summary>Copies the whole hierarchy; references into it point at the copies.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = source.CopyTree(null, map);
			copy.name = source.name + "(Clone)";
			foreach (object o in map.Values)
				if (o is Component c) Remap(c, map);
			return original is GameObject ? copy : (Object)map[original];
		}
		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.IsDefined(typeof(NonCopied))) continue;
					f.SetValue(c, CopyValue(f.GetValue(c), map));
				}
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) n.Add(CopyValue(e, map));
				return n;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	internal class NonCopied : Attribute { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelfValue = true;
		internal bool keep;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } }
		public void SetActive(bool value) { activeSelfValue = value; }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.InitFields(c);
			return c;
		}
		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class
		{
			List<T> all = GetComponentsInChildren<T>();
			return all.Count > 0 ? all[0] : null;
		}
		/// <summary>Self included, active objects only.</summary>
		public List<T> GetComponentsInChildren<T>() where T : class
		{
			var list = new List<T>();
			Collect(list);
			return list;
		}
		void Collect<T>(List<T> list) where T : class
		{
			if (!activeSelfValue) return;
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Collect(list);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls every method of that name on the object's behaviours, private or public.</summary>
		public void SendMessage(string method, object arg = null)
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour && !c.destroyed) Engine.Call(c, method, arg);
		}

		public static GameObject FindWithTag(string tag) { return Engine.Scene().Find(o => o.tag == tag && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Scene().FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal GameObject CopyTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name) { tag = tag, activeSelfValue = activeSelfValue };
			map[this] = copy;
			copy.transform.CopyFrom(transform);
			map[transform] = copy.transform;
			if (parent != null) copy.transform.Attach(parent);
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = c.Clone();
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in transform.children) child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		[NonCopied] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>().ToArray(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		[NonCopied] internal bool started;
		[NonCopied] internal List<Engine.Routine> routines = new List<Engine.Routine>();
		internal override Component Clone()
		{
			var c = (Behaviour)base.Clone();
			c.started = false;
			c.routines = new List<Engine.Routine>();
			return c;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield now, then on with the frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { body = routine };
			if (Engine.Advance(r)) routines.Add(r);
		}
	}

	public class Transform : Component
	{
		[NonCopied] internal Transform parentValue;
		[NonCopied] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
		}
		internal override Component Clone() { throw new InvalidOperationException(); }
		internal void Attach(Transform p)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x, localScale.x), Div(s.y, ps.y, localScale.y), Div(s.z, ps.z, localScale.z));
			}
		}
		static float Div(float a, float b, float keep) { return b == 0 ? keep : a / b; }
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x, 0), Div(v.y, s.y, 0), Div(v.z, s.z, 0));
		}
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		/// <summary>Degrees, about the object's own axes.</summary>
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}
}
