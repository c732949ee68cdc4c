/*
 * Builds the home screen from the game data in Start: one dragon prefab clone per ChickenBean and
 * one dirt pile per counted pile. While the object is enabled it also spawns a pile for each
 * CreatBianBian event.
 */
using UnityEngine;
/// <summary>
/// 首页：生成小龙和便便
/// </summary>
public class GameHomeControl : BaseBehaviour {
	public GameObject ChickenPrefab, BianBianPrefab;
	public Transform ShopTransform;
	void OnEnable(){
		EventCenter.AddListener<Vector3> (MyEventType.CreatBianBian, CreatBianBian);
	}
	void OnDisable(){
		EventCenter.RemoveListener<Vector3> (MyEventType.CreatBianBian, CreatBianBian);
	}
	void Start(){
		// Records the shop's world position before any dragon is built.
		GameDataControl.CreateInstance ().GetRewardShopPos = ShopTransform.position;
		foreach (ChickenBean chicken in GameDataControl.CreateInstance ().GetChickenList ()) {
			GameObject obj = Instantiate (ChickenPrefab, transform);
			obj.GetComponentInChildren<ChickenControl> ().ResetChicken (chicken);
		}
		for (int i = 0; i < GameDataControl.CreateInstance ().GetBianBianNum; i++) {
			// Local x is drawn from -300 to 200 and y from -100 to 230. Z stays 0.
			CreatBianBian (new Vector3 (Random.Range (-300f, 200f), Random.Range (-100f, 230f)));
		}
	}
	/// <summary>
	/// 生成便便
	/// </summary>
	private void CreatBianBian(Vector3 pos){
		GameObject obj = Instantiate (BianBianPrefab, transform);
		obj.transform.localPosition = pos;
	}
}
