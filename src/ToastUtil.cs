/*
 * Shows a message by setting one Text and logging it. The static Instance is the ToastUtil that
 * woke last, so it is null before the scene awakes.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 屏幕上的提示
/// </summary>
public class ToastUtil : BaseBehaviour {
	public static ToastUtil Instance;
	public Text m_ToastText;
	void Awake(){
		Instance = this;
	}
	public void ShowToast(string msg){
		m_ToastText.text = msg;
		Debug.Log ("Toast：" + msg);
	}
	/// <summary>
	/// 吃饲料后显示增加的体重
	/// </summary>
	public void ShowEatFeed(float addWeight){
		ShowToast ("小龙吃饱了，体重+" + addWeight.ToString ("#0.0") + "吨");
	}
}
