// Stand-in for DOTween: linear tweens of a transform, advanced by the engine stand-in's frames.
// Not DOTween; only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public enum Ease {
		Linear
	}

	public class Tween {
		internal bool m_Paused;

		public void Kill() { DOTween.s_Tweens.Remove(this); }
		public void Pause() { m_Paused = true; }
		public void Play() { m_Paused = false; }
		internal virtual void Step(float dt) { }
	}

	/// <summary>
	/// In this stub a Sequence holds nothing and is never stepped, unlike DOTween, where a sequence
	/// plays the tweens appended to it.
	/// </summary>
	public class Sequence : Tween {
	}

	/// <summary>Moves a value from where it was to its end over the duration, then calls OnComplete.</summary>
	public class Tweener : Tween {
		internal Vector3 m_From, m_To;
		internal float m_Duration, m_Elapsed;
		internal Action<Vector3> m_Set;
		TweenCallback m_OnComplete;

		/// <summary>
		/// The ease is ignored here and every tween moves linearly, unlike DOTween, which applies
		/// the chosen ease.
		/// </summary>
		public Tweener SetEase(Ease ease) { return this; }

		public Tweener OnComplete(TweenCallback action) {
			m_OnComplete = action;
			return this;
		}

		internal override void Step(float dt) {
			if (m_Paused) {
				return;
			}
			m_Elapsed += dt;
			float t = m_Duration <= 0 ? 1 : Math.Min(1, m_Elapsed / m_Duration);
			m_Set(m_From + (m_To - m_From) * t);
			if (t >= 1) {
				Kill();
				m_OnComplete?.Invoke();
			}
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> s_Tweens = new List<Tween>();

		public static Sequence Sequence() { return new Sequence(); }

		public static void KillAll() { s_Tweens.Clear(); }

		/// <summary>Advances every running tween by one frame.</summary>
		public static void Step(float dt) {
			foreach (Tween t in s_Tweens.ToArray()) {
				if (s_Tweens.Contains(t)) {
					t.Step(dt);
				}
			}
		}

		static Tweener To(Vector3 from, Vector3 to, float duration, Action<Vector3> set) {
			Tweener t = new Tweener { m_From = from, m_To = to, m_Duration = duration, m_Set = set };
			s_Tweens.Add(t);
			return t;
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) {
			return To(target.localPosition, endValue, duration, v => target.localPosition = v);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) {
			return To(target.position, endValue, duration, v => target.position = v);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return To(target.localScale, new Vector3(endValue, endValue, endValue), duration, v => target.localScale = v);
		}
	}
}
