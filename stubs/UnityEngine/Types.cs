// Stand-in for the Unity engine: vectors, random numbers, logging, JSON, animation, UI, sound and the
// Android bridge. Not Unity; only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString() {
			return string.Format("({0:0}, {1:0}, {2:0})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static System.Random s_Random = new System.Random();

		public static void InitState(int seed) { s_Random = new System.Random(seed); }
		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) { return s_Random.Next(min, max); }
		/// <summary>max is included.</summary>
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}

	/// <summary>The player log goes to standard error.</summary>
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class JsonUtility {
		public static T FromJson<T>(string json) { return LitJson.JsonMapper.ToObject<T>(json); }
	}

	/// <summary>
	/// Plays states by name; a state added by the scene has a length and sends its end event to the
	/// object's scripts once it has played that long.
	/// </summary>
	public class Animator : MonoBehaviour {
		public Dictionary<string, KeyValuePair<float, string>> m_States = new Dictionary<string, KeyValuePair<float, string>>();
		public string m_State;
		float m_Time;

		public void Play(string stateName) {
			m_State = stateName;
			m_Time = 0;
		}

		void Update() {
			if (m_State != null && m_States.TryGetValue(m_State, out KeyValuePair<float, string> state) && m_Time < state.Key) {
				m_Time += Player.deltaTime;
				if (m_Time >= state.Key - 1e-4) {
					m_Time = state.Key;
					gameObject.SendMessage(state.Value);
				}
			}
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip m_LastPlayed;

		public void PlayOneShot(AudioClip clip) { m_LastPlayed = clip; }
	}

	public class AndroidJavaObject {
	}

	/// <summary>No Android player here: static fields read as their default.</summary>
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) {
		}

		public T GetStatic<T>(string fieldName) { return default(T); }
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount;
	}

	public class Text : Component {
		public string text;
	}
}
