/*
 * Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component,
 * Transform, Behaviour, MonoBehaviour). Keeps the object tree, components, active/enabled state,
 * tags and names, and calls the scripts' Awake/OnEnable/OnDisable as the engine would. The frame
 * loop that calls Start/Update/FixedUpdate lives in Engine.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps Unity-style objects in a tree of transforms and components and reports lifecycle
	/// changes to Engine. Creating a GameObject registers it with Engine, and adding any component
	/// other than a Transform is reported to Engine. SetActive, enabled and SetParent report only
	/// when the effective active or enabled state actually changes. A destroyed object compares
	/// equal to null through ==, and component lookups skip destroyed components. Find calls search
	/// Engine's object list, and coroutines and Invoke calls are handed to Engine for each
	/// behaviour.
	/// </summary>
	public class Object
	{
		string objName;
		internal bool destroyed;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float delay) { if ((object)o != null) Engine.QueueDestroy(o, delay); }
		public static void DestroyImmediate(Object o) { if ((object)o != null) Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return Engine.AllComponents().OfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.AllComponents().OfType<T>().ToArray(); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the short type name, as "Ball (GameObject)", where Unity gives the full name,
		/// "Ball (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, keepOnLoad;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, value);
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.owner = this;
			components.Add(c);
			if (t == typeof(Transform) || t.IsSubclassOf(typeof(Transform))) return c;
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string typeName) { return components.FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform) Collect(child.gameObject, list, includeInactive);
		}

		public bool CompareTag(string t) { return tag == t; }

		public static GameObject Find(string path)
		{
			return Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == path || g.transform.Path() == path || g.transform.Path().EndsWith("/" + path)));
		}
		/// <summary>
		/// A tag that was never defined just matches nothing and gives null here, unlike Unity,
		/// which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string t) { return Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == t); }
		public static GameObject FindWithTag(string t) { return FindGameObjectWithTag(t); }
		public static GameObject[] FindGameObjectsWithTag(string t) { return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == t).ToArray(); }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				if (Engine.Call(mb, method, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}
		/// <summary>
		/// A missing receiver is never logged, whatever the options say, because each object in the
		/// tree is sent DontRequireReceiver. Unity defaults to RequireReceiver and logs an error
		/// when nothing in the hierarchy receives the message.
		/// </summary>
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in transform.Cast<Transform>().ToList()) child.gameObject.BroadcastMessage(method, value, options);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type t) { return owner.GetComponent(t); }
		public Component GetComponent(string t) { return owner.GetComponent(t); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string t) { return owner.tag == t; }
		public void SendMessage(string method) { owner.SendMessage(method); }
		public void SendMessage(string method, object value) { owner.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions o) { owner.SendMessage(method, value, o); }
		public void BroadcastMessage(string method) { owner.BroadcastMessage(method); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (owner != null && owner.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && owner.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			bool was = owner.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (was != owner.activeInHierarchy) Engine.ActiveChanged(owner, !was);
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string n)
		{
			string[] parts = n.Split('/');
			Transform t = this;
			foreach (string part in parts)
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		internal string Path() { return parentT == null ? name : parentT.Path() + "/" + name; }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : parentT.rotation.inverse * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = rotation.inverse * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return rotation.inverse * d; }
		public void Translate(Vector3 d) { position += rotation * d; }
		public void Translate(Vector3 d, Space space) { position += space == Space.World ? d : rotation * d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform t) { LookAt(t.position); }
		public void LookAt(Vector3 p) { if (p != position) rotation = Quaternion.LookRotation(p - position); }
	}

	public enum Space { World, Self }

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Engine.Method(GetType(), method);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, args), method);
		}
		public void StopCoroutine(string method) { routines.RemoveAll(r => r.methodName == method); }
		public void StopCoroutine(IEnumerator routine) { routines.RemoveAll(r => r.root == routine); }
		public void StopCoroutine(Coroutine routine) { routines.Remove(routine); }
		public void StopAllCoroutines() { routines.Clear(); }

		public void Invoke(string method, float delay) { Engine.AddInvoke(this, method, delay, -1); }
		public void InvokeRepeating(string method, float delay, float rate) { Engine.AddInvoke(this, method, delay, rate); }
		public void CancelInvoke() { Engine.CancelInvokes(this, null); }
		public void CancelInvoke(string method) { Engine.CancelInvokes(this, method); }
		public bool IsInvoking(string method) { return Engine.IsInvoking(this, method); }

		public static void print(object message) { Debug.Log(message); }
	}
}
