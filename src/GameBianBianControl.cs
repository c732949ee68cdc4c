/*
 * Handles one dropping. A tap shows the cleaning object and plays its clip. CleanBianBianEnd
 * lowers the shared count, broadcasts the task report, the new count and the clean event, and then
 * destroys this object.
 */
using UnityEngine;
using DG.Tweening;
public class GameBianBianControl : BaseBehaviour {
	public GameObject CleanBianBianObj;
	private Animator m_Animator;
	void Awake(){
		m_Animator = GetComponent<Animator> ();
	}
	/// <summary>
	/// 清理便便
	/// </summary>
	public void OnClickBianBian(){
		CleanBianBianObj.SetActive (true);
		if (m_Animator != null) {
			m_Animator.Play ("CleanBianbianAnim");
		}
	}
	public void CleanBianBianEnd(){
		ToastUtil.Instance.ShowToast ("龙窝干净一些了");
		CleanBianBianObj.SetActive (false);
		GameDataControl.CreateInstance ().CleanBianBian ();
		EventCenter.Broadcast<string> (MyEventType.TaskReport,"bianbian");
		EventCenter.Broadcast<int> (MyEventType.AddShit, GameDataControl.CreateInstance().GetBianBianNum);
		EventCenter.Broadcast (MyEventType.CleanShit);
		DestroyMyObj (transform);
	}
}
