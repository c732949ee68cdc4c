using UnityEngine;
/// <summary>
/// 游戏脚本的基类
/// </summary>
public class BaseBehaviour : MonoBehaviour {
	/// <summary>
	/// 销毁物体
	/// </summary>
	public void DestroyMyObj(Transform obj){
		Destroy (obj.gameObject);
	}
}
