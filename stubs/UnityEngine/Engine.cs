// Stand-in for the Unity engine: objects, components, the lifecycle, coroutines and the frame clock.
// Not Unity; only what the game's scripts call, plus Player.Run, which plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Removes the object's GameObject at the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj) {
			// Passing a component destroys its whole GameObject here, unlike Unity, which removes
			// only that component.
			Player.s_Destroy.Add(obj as GameObject ?? ((Component)obj).gameObject);
		}

		/// <summary>Clones a hierarchy under parent; references inside it point at the clones.</summary>
		public static GameObject Instantiate(GameObject original, Transform parent) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = original.Clone(map, parent);
			clone.name += "(Clone)";
			foreach (MonoBehaviour copy in map.Values.OfType<MonoBehaviour>()) {
				for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(copy) is Object o && map.TryGetValue(o, out Object mapped)) {
							f.SetValue(copy, mapped);
						}
					}
				}
			}
			if (clone.activeInHierarchy) {
				clone.Notify(true);
			}
			return clone;
		}

		internal Object Copy() {
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> m_Components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;
		internal bool m_Destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Player.s_Roots.Add(this);
		}

		public bool activeInHierarchy {
			get { return !m_Destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>The active object of that name, or null.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject root in Player.s_Roots) {
				GameObject found = root.FindActive(name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		GameObject FindActive(string name) {
			if (!activeInHierarchy) {
				return null;
			}
			if (this.name == name) {
				return this;
			}
			foreach (Transform child in transform.m_Children) {
				GameObject found = child.gameObject.FindActive(name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		/// <summary>Awake and OnEnable run when the object becomes active, OnDisable when it stops.</summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Notify(!was);
			}
		}

		internal void Notify(bool active) {
			foreach (Component c in m_Components.ToArray()) {
				(c as MonoBehaviour)?.Notify(active);
			}
			foreach (Transform child in transform.m_Children.ToArray()) {
				if (child.gameObject.activeSelf) {
					child.gameObject.Notify(active);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour b) {
				Player.s_Behaviours.Add(b);
				if (activeInHierarchy) {
					b.Notify(true);
				}
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in m_Components) {
				if (c is T t) {
					return t;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Searches inactive children too, unlike Unity, whose default skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++) {
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>Calls the named method on every script of this object that has it.</summary>
		public void SendMessage(string methodName) {
			// A message with no receiver is silently ignored here, unlike Unity's default, which
			// logs an error. Only parameterless methods are found.
			foreach (Component c in m_Components.ToArray()) {
				(c as MonoBehaviour)?.Call(methodName);
			}
		}

		internal GameObject Clone(Dictionary<Object, Object> map, Transform parent) {
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in m_Components) {
				if (c is Transform) {
					continue;
				}
				Component cc = (Component)c.Copy();
				cc.gameObject = copy;
				copy.m_Components.Add(cc);
				map[c] = cc;
				if (cc is MonoBehaviour b) {
					b.m_Routines = new List<Routine>();
					Player.s_Behaviours.Add(b);
				}
			}
			foreach (Transform child in transform.m_Children) {
				child.gameObject.Clone(map, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		internal List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		/// <summary>Setting the parent keeps the local position, as SetParent(p, false) does.</summary>
		public Transform parent {
			get { return m_Parent; }
			// The local position is kept, unlike Unity's parent setter, which keeps the world
			// position.
			set {
				if (m_Parent != null) {
					m_Parent.m_Children.Remove(this);
				} else {
					Player.s_Roots.Remove(gameObject);
				}
				m_Parent = value;
				if (value != null) {
					value.m_Children.Add(this);
				} else if (!gameObject.m_Destroyed) {
					Player.s_Roots.Add(gameObject);
				}
			}
		}

		/// <summary>
		/// Adds only the positions of the parents and ignores their scale and rotation, unlike
		/// Unity.
		/// </summary>
		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public int childCount {
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index) {
			return m_Children[index];
		}
	}

	public class WaitForSeconds {
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) {
			m_Seconds = seconds;
		}
	}

	internal class Routine {
		public IEnumerator m_Body;
		public double m_WakeAt;
	}

	public class MonoBehaviour : Component {
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		internal List<Routine> m_Routines = new List<Routine>();
		bool m_Awoken, m_Started;

		/// <summary>Runs the routine to its first yield; it goes on while the object is active.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { m_Body = routine };
			m_Routines.Add(r);
			Resume(r);
		}

		public void StopCoroutine(IEnumerator routine) {
			m_Routines.RemoveAll(r => r.m_Body == routine);
		}

		void Resume(Routine r) {
			if (!r.m_Body.MoveNext()) {
				m_Routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.m_Body.Current as WaitForSeconds;
			r.m_WakeAt = Player.time + (wait != null ? wait.m_Seconds : 0.01);
		}

		internal void Notify(bool active) {
			if (!active) {
				m_Routines.Clear();
				Call("OnDisable");
				return;
			}
			if (!m_Awoken) {
				m_Awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		internal void Frame() {
			if (!m_Started) {
				m_Started = true;
				Call("Start");
			}
			Call("Update");
		}

		internal void StepRoutines() {
			foreach (Routine r in m_Routines.ToArray()) {
				if (m_Routines.Contains(r) && r.m_WakeAt <= Player.time + 1e-6) {
					Resume(r);
				}
			}
		}

		internal void Call(string methodName) {
			string key = GetType().FullName + "." + methodName;
			if (!s_Methods.TryGetValue(key, out MethodInfo m)) {
				m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				s_Methods[key] = m;
			}
			m?.Invoke(this, null);
		}
	}

	/// <summary>The frame clock of the stand-in: runs frames of 0.1 s.</summary>
	public static class Player {
		public const float deltaTime = 0.1f;
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<GameObject> s_Destroy = new List<GameObject>();
		static long s_Frame;

		public static double time {
			get { return s_Frame / 10.0; }
		}

		/// <summary>Each frame: Start and Update, coroutines, tweens, then the frame's destroys.</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < (int)Math.Round(seconds / deltaTime); i++) {
				s_Frame++;
				MonoBehaviour[] all = s_Behaviours.ToArray();
				foreach (MonoBehaviour b in all) {
					if (b.gameObject.activeInHierarchy) {
						b.Frame();
					}
				}
				foreach (MonoBehaviour b in all) {
					if (b.gameObject.activeInHierarchy) {
						b.StepRoutines();
					}
				}
				DG.Tweening.DOTween.Step(deltaTime);
				foreach (GameObject go in s_Destroy.ToArray()) {
					Remove(go);
				}
				s_Destroy.Clear();
			}
		}

		/// <summary>Ends every object at once, as leaving the scene does.</summary>
		public static void Clear() {
			foreach (GameObject go in s_Roots.ToArray()) {
				Remove(go);
			}
			DG.Tweening.DOTween.KillAll();
		}

		/// <summary>
		/// Only OnDisable is called here. Unity would also call OnDestroy.
		/// </summary>
		static void Remove(GameObject go) {
			if (go.activeInHierarchy) {
				go.Notify(false);
			}
			go.m_Destroyed = true;
			go.transform.parent = null;
			s_Behaviours.RemoveAll(b => b.gameObject == go);
			foreach (Transform child in go.transform.m_Children.ToArray()) {
				Remove(child.gameObject);
			}
		}
	}
}
