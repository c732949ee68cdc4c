/*
 * Holds shared game state in a single instance built by the static constructor: the chicken list,
 * feed, dropping count, guide flag, shop position and task counters. InitChickenList and
 * RefreshChickenList load it from JSON, and only the refresh broadcasts GameChickenListRefresh so
 * each enabled ChickenControl re-reads its bean. The random rolls for droppings, sickness, fanzao,
 * rewards and weight gain live here as well.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Linq;
public class GameDataControl {

	private static GameDataControl gameDataControl;
	private float superFoodWeight;
	private int chickenNumValue;
	private int foodValue;
	private int bianbianValue;
	private Vector3 ShopPos;
	private bool isguide;

	static GameDataControl(){
		gameDataControl = new GameDataControl ();
	}
	public static GameDataControl CreateInstance(){
		return gameDataControl;
	}
	/// <summary>
	/// 获取鸡的状态
	/// </summary>
	/// <returns>The chicken data.</returns>
	/// <param name="id">Identifier.</param>
	public ChickenBean GetChickenData(int id){
		// Linear search that skips null slots and returns the first ID match, or null if none
		// matches.
		for (int i = 0; i < chickenList.Length; i++) {
			if (chickenList [i] != null) {
				if (chickenList [i].id == id) {
					return chickenList [i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 更新小鸡列表中的数据
	/// </summary>
	/// <param name="chicken">Chicken.</param>
	public void UpdateChickenList(ChickenBean chicken){
		// Replaces every slot whose ID matches, not only the first.
		for (int i = 0; i < chickenList.Length; i++) {
			if (chickenList [i] != null) {
				if (chickenList [i].id == chicken.id) {
					chickenList [i] = chicken;
				}
			}
		}
	}
	/// <summary>
	/// 获取小鸡列表
	/// </summary>
	public ChickenBean[]  GetChickenList(){
		return chickenList;
	}
	/// <summary>
	/// 上报任务json
	/// </summary>
	public string GetReportJson (){
		// Returns an empty string for a null or empty list; otherwise the whole array is
		// serialized with LitJson.
		string json = "";
		if (chickenList != null) {
			if (chickenList.Length != 0) {
				json = JsonMapper.ToJson (chickenList);
				Debug.Log ("上报json" + json);
			}
		}
		return json;
	}

	public float GetChickenSuperFoodWeight{
		get{ return superFoodWeight; }
	}
	public int GetChickenCurrentNum {
		set { chickenNumValue = value; }
		get { return chickenNumValue; }
	}
	public int GetFoodNum {
		set { foodValue = value; }
		get { return foodValue; }
	}
	public int GetBianBianNum {
		set { bianbianValue = value; }
		get { return bianbianValue; }
	}
    /// <summary>
    /// 返回首页的小龙数据初始化
    /// </summary>
    /// <param name="json">Json.</param>
    public void InitChickenList(string json){
		// Unlike RefreshChickenList, this also sets the guide flag and broadcasts nothing.
		BlcHomeData blcHomeData = JsonUtility.FromJson<BlcHomeData> (json);
		chickenList = blcHomeData.animalList;
		chickenNumValue = chickenList.Length;
		bianbianValue = blcHomeData.shitCount;
		foodValue = blcHomeData.feedStat;
        isguide = blcHomeData.newUserGuide;
	}
	/// <summary>
	/// 刷新鸡的数据列表
	/// </summary>
	public void RefreshChickenList(string json){
		BlcHomeData blcHomeData = JsonUtility.FromJson<BlcHomeData> (json);
		chickenList = blcHomeData.animalList;
		chickenNumValue = chickenList.Length;
		bianbianValue = blcHomeData.shitCount;
		foodValue = blcHomeData.feedStat;
		EventCenter.Broadcast(MyEventType.GameChickenListRefresh);
	}
	/// <summary>
	/// 清理便便
	/// </summary>
	public void CleanBianBian(){
		// Floored at 0, so cleaning with no droppings leaves the count at 0.
		bianbianValue--;
		if (bianbianValue < 0)
		{
			bianbianValue = 0;
		}
	}
	/// <summary>
	/// 是否生成便便
	/// </summary>
	/// <returns><c>true</c>, if creat bian bian was ised, <c>false</c> otherwise.</returns>
	public bool IsCreatBianBian(){
		bool iscreat = false;
		if (GetBianBianNum < 5) {
			// The integer Random.Range excludes its maximum, so the roll is 1 to 5 and succeeds 1
			// time in 5. This method raises the count itself.
			int target = Random.Range (1, 6);
			if (target == 1) {
				bianbianValue++;
				iscreat = true;
			}
		}
		return iscreat;
	}
	/// <summary>
	/// 小龙是否生病
	/// </summary>
	public bool IsCreatShengbing(int status){
		bool iscreat =false;
		// Sickness needs status 1 and at least one dropping, then a 1 in 10 roll.
		if (status == 1) {
			if (bianbianValue >= 1) {
				int target = Random.Range (1, 11);
				if (target == 1) {
					iscreat = true;
				}
			}
		}
		return iscreat;

	}
	/// <summary>
	/// 小龙是否烦躁
	/// </summary>
	public bool IsCreatFanzao(int status){
		if (status == 1) {
			if (bianbianValue >= 1) {
				return Random.Range (1, 11) == 1;
			}
		}
		return false;

	}
	/// <summary>
	/// 获取饲料转化成体重
	/// </summary>
	public float GetEatFoodToWeight(){
		float addweight = 0.3f;
		// Roll 1 to 10: 1 gives 0.3, 2 or 3 gives 0.4, 10 gives 0.6, and 4 to 9 gives 0.5. The
		// expected gain is 0.47.
		int target = Random.Range (1, 11);
		if (target == 1) {
			addweight = 0.3f;

		} else if (target == 2 || target == 3) {
			addweight = 0.4f;

		} else if (target == 10) {
			addweight = 0.6f;

		} else {
			addweight = 0.5f;
		}
		return addweight;
	}
	/// <summary>
	/// 加速包转化
	/// </summary>
	public float GetEatSuperFoodToWeight(){
		// Roll 1 to 10: 1 gives 0.6, 2 or 3 gives 0.8, 4 to 6 gives 1.0, and 7 to 10 gives 1.2.
		// The result is cached for GetChickenSuperFoodWeight.
		float addweight = 0.6f;
		int target = Random.Range (1, 11);
		if (target == 1) {
			addweight = 0.6f;
		} else if (target == 2 || target == 3) {
			addweight = 0.8f;

		} else if (target == 4 || target == 5 || target == 6) {
			addweight = 1f;

		} else {
			addweight = 1.2f;
		}
		superFoodWeight = addweight;
		return addweight;
	}
	/// <summary>
	/// 小鸡吃食物，消耗食物
	/// </summary>
	public void GetEatFood(){
		// Subtracts 200 and floors at 0: 150 feed becomes 0.
		foodValue = foodValue - 200;
		if (foodValue <= 0) {
			foodValue = 0;
		}
	}
	/// <summary>
	/// 新增小鸡
	/// </summary>
	/// <param name="chicken">Chicken.</param>
	public void GetCreatChicken(ChickenBean chicken){
        if (chickenList == null)
        {
			chickenList = new ChickenBean[1];
			chickenList [0] = chicken;
        }else{
			// Arrays are fixed-size, so the chicken is added by copying through a List and back.
			List<ChickenBean> mlist = chickenList.ToList ();
			mlist.Add (chicken);
			chickenList = mlist.ToArray ();
        }
		chickenNumValue = chickenList.Length;
	}
	/// <summary>
	/// 出售小鸡
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void GetSellChicken(int id){
		Debug.Log ("1111鸡的数量"+chickenList.Length);
		if (chickenList != null) {
            List<ChickenBean> mlist = chickenList.ToList();
			// Removes by reference, first occurrence only. If the ID is absent, Remove receives
			// null and drops the first null slot, if there is one.
			mlist.Remove (GetChickenData (id));
			chickenList = mlist.ToArray();
		}
        Debug.Log("2222鸡的数量" + chickenList.Length);
        
		chickenNumValue = chickenList.Length;

	}
	public Vector3 GetRewardShopPos{
		get{ return ShopPos;}
		set{ ShopPos = value;}
	}
	/// <summary>
	/// Gets the CD time.
	/// </summary>
	/// <value>The get CD time.</value>
	public int GetCdTime{
		get{ return cdtime;}
		set{ cdtime = value;}
	}
	/// <summary>
	/// Gets the usefeed.
	/// </summary>
	/// <value>The usefeed.</value>
	public int Getusefeed{
		get{ return usefeed;}
		set{ usefeed = value;}
	}
	/// <summary>
	/// Gets the cleanshit.
	/// </summary>
	/// <value>The cleanshit.</value>
	public int Getcleanshit{
		get{ return cleanshit;}
		set{ cleanshit = value;}
	}
	/// <summary>
	/// Gets the cleanbug.
	/// </summary>
	/// <value>The cleanbug.</value>
	public int Getcleanbug{
		get{ return cleanbug;}
		set{ cleanbug = value;}
	}
	/// <summary>
	/// Gets the cleanfanzao.
	/// </summary>
	/// <value>The cleanfanzao.</value>
	public int Getcleanfanzao{
		get{ return cleanfanzao;}
		set{ cleanfanzao = value;}
	}
	public int GetCreatChickenTimes{
		get{ return creatchicken;}
		set{ creatchicken = value;}
	}
	public int GetSellChickenTimes{
		get{ return sellchicken;}
		set{ sellchicken = value;}
	}
	public bool GetIsGuide{
		get{ return isguide;}
		set{ isguide = value;}
	}
	public bool GetIsRewardFeed(){
		// Roll 1 to 100, true for 10 of them: a 10% chance.
		int target = Random.Range (1, 101);
		if (target <= 10) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Starts as an empty array, so lookups before InitChickenList find nothing.
	/// </summary>
	private ChickenBean[] chickenList = new ChickenBean[0] ;
	private int cdtime = 60;
	private int usefeed = 5;
	private int cleanshit = 3;
	private int cleanbug = 2;
	private int cleanfanzao = 2;
	private int creatchicken = 5;
	private int sellchicken = 5;
}
