// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool keepOnLoad;
		private string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = src.CloneInto(null, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map) if (pair.Value is Component c) Engine.RemapFields(c, map);
			copy.WakeHierarchy();
			return original is GameObject ? copy : map[original];
		}

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; Engine.StopCoroutinesOf(c); }
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.Root().gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		private Transform trs;

		public GameObject(string name)
		{
			this.name = name;
			trs = new Transform();
			trs.go = this;
			components.Add(trs);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return trs; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (trs.parent == null || trs.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) WakeHierarchy();
			if (was && !activeInHierarchy) StopHierarchyCoroutines();
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy && !Engine.Loading) Engine.Awake(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>Calls the named method on every component of this object, private ones too.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.CallByName(c, methodName, value);
		}

		internal void WakeHierarchy()
		{
			if (!activeInHierarchy || Engine.Loading) return;
			foreach (Component c in components.ToArray()) Engine.Awake(c);
			foreach (Transform child in trs.children.ToArray()) child.gameObject.WakeHierarchy();
		}

		void StopHierarchyCoroutines()
		{
			foreach (Component c in components) Engine.StopCoroutinesOf(c);
			foreach (Transform child in trs.children) if (child.gameObject.activeSelf) child.gameObject.StopHierarchyCoroutines();
		}

		internal void DestroyTree()
		{
			foreach (Transform child in trs.children.ToArray()) child.gameObject.DestroyTree();
			destroyed = true;
			foreach (Component c in components) { c.destroyed = true; Engine.StopCoroutinesOf(c); }
			if (trs.parent != null) trs.parent.children.Remove(trs);
			Engine.Unregister(this);
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name);
			copy.active = active;
			map[this] = copy;
			map[trs] = copy.trs;
			copy.trs.localPosition = trs.localPosition;
			copy.trs.localRotation = trs.localRotation;
			copy.trs.localScale = trs.localScale;
			if (parent != null) copy.trs.parent = parent;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = (Component)c.ShallowCopy();
				cc.go = copy;
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in trs.children) child.gameObject.CloneInto(copy.trs, map);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, new object[m.GetParameters().Length]));
			co.method = methodName;
			return co;
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutinesOf(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutinesOf(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTrs;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTrs; }
			set
			{
				if (parentTrs != null) parentTrs.children.Remove(this);
				parentTrs = value;
				if (value != null) value.children.Add(this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parentTrs == null ? localPosition : parentTrs.position + localPosition; }
			set { localPosition = parentTrs == null ? value : value - parentTrs.position; }
		}

		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
		public void Translate(Vector3 translation, Space relativeTo) { Translate(translation); }

		internal Transform Root() { return parentTrs == null ? this : parentTrs.Root(); }
	}

	public enum Space { Self }
}
