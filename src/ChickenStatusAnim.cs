/*
 * Plays its configured clip every time its object is enabled. Its end handlers apply the finished
 * effect through the linked ChickenControl and then deactivate the object, so the next
 * SetActive(true) plays the clip from the start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class ChickenStatusAnim : MonoBehaviour {
	public string m_AnimationName;
	private Animator m_Animator;
	public ChickenControl m_ChickenControl;
	void Awake(){
		m_Animator = GetComponent<Animator> ();
	}
	void OnEnable(){
		if (m_Animator != null) {
			// Clip name comes from the inspector field; nothing plays if no Animator is attached.
			m_Animator.Play (m_AnimationName);
		}
	}

	public void ChickenEatFoodAnimEnd(){
		m_ChickenControl.ChickenEatFood ();
		transform.gameObject.SetActive (false);
	}
	public void ChickenEatSuperFoodAnimEnd(){
		m_ChickenControl.ChickenEatSuperFood ();
        transform.gameObject.SetActive(false);
	}
    /// <summary>
    /// 小鸡生病结束
    /// </summary>
	public void ChickenCureAnimEnd(){
		m_ChickenControl.CleanShengbing ();
        transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// 小鸡烦躁结束
    /// </summary>
	public void ChickenCleanBugEnd(){
		m_ChickenControl.CleanFanzao ();
        transform.gameObject.SetActive(false);
    }
}
