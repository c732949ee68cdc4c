/*
 * Binds one chicken's ChickenBean record to its ChickenAnim and ChickenData views. While enabled,
 * it listens to EventCenter broadcasts and acts only on those whose ID matches m_ChickenId. Reward
 * and eat events start an animation, and the animation's end handler (ChickenStatusAnim) calls
 * back ChickenEatFood, ChickenEatSuperFood, CleanShengbing or CleanFanzao to change the bean. Each
 * change goes through checkStatus, which writes the bean back to GameDataControl and pushes weight
 * and status to both views. m_ChickenBean is set only by ResetChicken or RefreshChicken, and the
 * handlers that read it depend on one of these having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ChickenControl : BaseBehaviour
{

    public int m_ChickenId;
    public double m_ChickenWeight;
    public int m_ChickenStatus;
    private ChickenAnim m_ChickenAnim;
    private ChickenData m_ChickenData;
	public GameObject GuideHand;
	/// <summary>
	/// Whether ChickenEatFood deducts feed; set from the second field of the eat-food payload.
	/// </summary>
	bool IsUseFood = true;
	AndroidJavaObject mainActivity;
	private ChickenBean m_ChickenBean;
	// Use this for initialization
	void Awake ()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// Fetched once from the Unity player class's static currentActivity field.
		mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		m_ChickenAnim = GetComponent<ChickenAnim>();
		m_ChickenData = GetComponent<ChickenData>();
	}

	void Start ()
	{
		
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            // The guide hand's visibility at start follows the guide flag; checkStatus can show it
            // again later and the action handlers hide it.
            GuideHand.SetActive(true);
        }else{
			GuideHand.SetActive(false);
		}
	}
	IEnumerator shengbingIE;
	IEnumerator fanzaoIE;
	void OnEnable ()
	{
		Debug.Log ("激活OnEnable");
		// Each listener added here is removed in OnDisable with the same signature, so a disabled
		// chicken ignores every broadcast.
		EventCenter.AddListener (MyEventType.GameChickenListRefresh, RefreshChicken);
		EventCenter.AddListener<int> (MyEventType.GameChickenReward, RewardChicken);
		EventCenter.AddListener<string>(MyEventType.GameChickenEatFood,EatFoodChicken);
		EventCenter.AddListener<int> (MyEventType.GameChickenEatSuperFood, EatSuperFoodChicken);
		// Stops any running copy and starts a fresh one, so re-enabling never runs the minute timers
		// twice and each waits a whole minute again.
		if (shengbingIE != null) {
			StopCoroutine (shengbingIE);
		}
		shengbingIE = CreatShengbing();
		StartCoroutine(shengbingIE);
		if (fanzaoIE != null) {
			StopCoroutine (fanzaoIE);
		}
		fanzaoIE = CreatFanzao ();
		StartCoroutine(fanzaoIE);
	}
	void OnDisable(){
		Debug.Log ("销毁OnDisable");
		EventCenter.RemoveListener (MyEventType.GameChickenListRefresh, RefreshChicken);
		EventCenter.RemoveListener<int> (MyEventType.GameChickenReward, RewardChicken);
		EventCenter.RemoveListener<string>(MyEventType.GameChickenEatFood,EatFoodChicken);
		EventCenter.RemoveListener<int> (MyEventType.GameChickenEatSuperFood, EatSuperFoodChicken);
	}
	/// <summary>
	/// 出售小鸡
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void RewardChicken(int id){
		// Every chicken gets this broadcast, but only the matching ID reacts, and only once
		// current weight reaches the limit: 5.0 against a limit of 5.0 passes.
		if (m_ChickenId == id) {
			if (m_ChickenBean.currentWeight >= m_ChickenBean.weightLimit) {
                GuideHand.SetActive(false);
                m_ChickenAnim.RewardMyChicken ();
			}
		}
	}
	/// <summary>
	/// 小鸡吃食物
	/// </summary>
	private void EatFoodChicken(string payload){
		// The payload is "id:flag". For example, "7:0" makes chicken 7 eat without spending feed.
		// A payload that does not split into exactly two parts is ignored, and a non-numeric ID
		// makes int.Parse throw.
		string[] args = getStringArr (payload);
		if (args.Length != 2) {
			return;
		}
		if (m_ChickenId == int.Parse(args[0])) {
			if (args [1] == "0") {
				IsUseFood = false;
			} else {
				IsUseFood = true;
			}
            GuideHand.SetActive(false);
            m_ChickenAnim.ChickenEatFoodAnim ();
		}
	}
	private void EatSuperFoodChicken(int id){
		if (m_ChickenId == id) {
			m_ChickenAnim.ChickenEatSuperFoodAnim ();
		}
	}
	private void RefreshChicken(){
		Debug.Log ("刷新鸡"+m_ChickenId);
		ChickenBean newChicken = GameDataControl.CreateInstance ().GetChickenData (m_ChickenId);
		// A null result means the chicken is no longer in the shared list, so its whole parent
		// object is destroyed.
		if (newChicken != null) {
			m_ChickenBean = newChicken;
			checkStatus();
		} else {

			DestroyMyObj (transform.parent);
		}
	}
	/// <summary>
	/// 重设鸡的数据
	/// </summary>
	/// <param name="chicken">Chicken.</param>
	public void ResetChicken(ChickenBean chicken){
        m_ChickenBean = chicken;
        m_ChickenId = chicken.id;
		m_ChickenWeight = chicken.currentWeight;
		m_ChickenStatus = chicken.status;
		// ChickenAnim gets the weight first so its clip choice uses the new size class.
		m_ChickenAnim.SetChickenDefaultStatus (m_ChickenId, m_ChickenStatus, m_ChickenWeight);
		m_ChickenData.SetChickenStatus (m_ChickenStatus);
		m_ChickenData.SetChickenWeight (m_ChickenWeight,chicken.weightLimit);
	}
	/// <summary>
	/// 小鸡吃饲料
	/// </summary>
	public void OnClickEatFood(){
		// Feeding needs at most 3 droppings and at least 200 feed, the amount
		// GameDataControl.GetEatFood removes.
		if (GameDataControl.CreateInstance ().GetBianBianNum<=3) {
			if (GameDataControl.CreateInstance ().GetFoodNum>=200) {
				Debug.Log ("吃饲料点击");
				EventCenter.Broadcast<int> (MyEventType.UseFeed, m_ChickenId);
			} else {
				Debug.Log ("饲料不足");
				EventCenter.Broadcast (MyEventType.FeedEnough);
			}
		}else {
			ToastUtil.Instance.ShowToast ("龙窝太脏了，赶紧清理一下吧");
			Debug.Log ("Toast：鸡窝太脏了，赶紧清理一下吧");
		}
	}
	/// <summary>
	/// 出售小鸡
	/// </summary>
	public void OnClickChulan(){
		if (GameDataControl.CreateInstance ().GetBianBianNum <= 3) {
			EventCenter.Broadcast<int> (MyEventType.AddToCage, m_ChickenId);
		}else {
			ToastUtil.Instance.ShowToast ("龙窝太脏了，赶紧清理一下吧");
		}
	}
	/// <summary>
	/// 生病点击
	/// </summary>
	public void OnClickShengbing(){
		Debug.Log ("生病点击");
		m_ChickenAnim.ChickenCureAnim ();
	}
	/// <summary>
	/// 烦躁点击
	/// </summary>
	public void OnClickFanzao(){
		Debug.Log ("烦躁点击");
		m_ChickenAnim.CleanBugAnim ();
	}
	/// <summary>
	/// 小鸡吃加速包
	/// </summary>
	public void ChickenEatSuperFood(){
		// Reads the value cached by the last GetEatSuperFoodToWeight call; no new roll happens
		// here.
		float addWeight = GameDataControl.CreateInstance ().GetChickenSuperFoodWeight;
		m_ChickenWeight += addWeight;
		m_ChickenBean.currentWeight = m_ChickenWeight;
		ToastUtil.Instance.ShowToast("小龙们胃口大开，疯狂成长");
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
			// In guide mode the stored weight is forced to 5 so the sell state is reached.
			// checkStatus then copies this 5 back into m_ChickenWeight.
			m_ChickenBean.currentWeight = 5;
        }
        // Status 4 depends on a fixed weight of 5, not on weightLimit. For example, 4.7 + 0.5 =
        // 5.2 sets status 4.
        if (m_ChickenBean.currentWeight >= 5)
        {
            m_ChickenBean.status = 4;
        }
		checkStatus ();
		EventCenter.Broadcast (MyEventType.GameChickenEatSuperFoodEnd);
	}
	/// <summary>
	/// 小鸡吃饲料
	/// </summary>
	public void ChickenEatFood(){
		if (IsUseFood) {
			GameDataControl.CreateInstance ().GetEatFood ();
		}
		// The weight gain applies even when IsUseFood is false and no feed was spent.
		float addWeight = GameDataControl.CreateInstance ().GetEatFoodToWeight ();
		ToastUtil.Instance.ShowEatFeed (addWeight);
		m_ChickenWeight += addWeight;
		m_ChickenBean.currentWeight = m_ChickenWeight;
		if (m_ChickenBean.currentWeight >= 5) {
			m_ChickenBean.status = 4;
		}
		checkStatus ();
		EventCenter.Broadcast (MyEventType.Store);
	}
	/// <summary>
	/// 治好小鸡生病
	/// </summary>
	public void CleanShengbing()
	{
        // Acts only if the bean is still at status 2 when the cure animation ends; otherwise
        // nothing is stored or broadcast.
        if (m_ChickenBean.status == 2)
        {
            m_ChickenBean.status = 1;
			checkStatus ();
			EventCenter.Broadcast (MyEventType.Store);
			EventCenter.Broadcast (MyEventType.CleanBug);
		}
	}
	/// <summary>
	/// 治好小鸡烦躁
	/// </summary>
	public void CleanFanzao()
	{
        if (m_ChickenBean.status == 3)
        {
            m_ChickenBean.status = 1;
			checkStatus ();
			EventCenter.Broadcast (MyEventType.Store);
			EventCenter.Broadcast (MyEventType.CleanFanZao);
		}
	}
	/// <summary>
	/// 检测小龙的状态
	/// </summary>
	private void checkStatus(){
		// Writes the bean back to the shared list first, then refreshes the cached fields, the
		// clip, the panels and the scale from it.
		GameDataControl.CreateInstance ().UpdateChickenList (m_ChickenBean);
        m_ChickenId = m_ChickenBean.id;
        m_ChickenWeight = m_ChickenBean.currentWeight;
        m_ChickenStatus = m_ChickenBean.status;
		m_ChickenAnim.ResetChickenWeight (m_ChickenWeight);
		m_ChickenAnim.SetChickenAnim (m_ChickenStatus);
		m_ChickenData.SetChickenStatus (m_ChickenBean.status);
        m_ChickenData.SetChickenWeight (m_ChickenBean.currentWeight, m_ChickenBean.weightLimit);
        if (GameDataControl.CreateInstance().GetIsGuide&&m_ChickenStatus == 4)
        {
			GuideHand.SetActive(true);
		}

	}
	/// <summary>
	/// 小鸡生病
	/// </summary>
	IEnumerator CreatShengbing()
	{
        while (true)
        {
            // Rolls every 60 seconds using the cached status. Only status 1 can turn to 2 or 3,
            // and checkStatus updates m_ChickenStatus, so once either timer fires the other's
            // rolls fail until the status returns to 1.
            yield return new WaitForSeconds(60);
            bool shengbing = GameDataControl.CreateInstance().IsCreatShengbing(m_ChickenStatus);
            if (shengbing)
            {
                m_ChickenBean.status = 2;
				checkStatus ();
				EventCenter.Broadcast (MyEventType.Store);
			}
        }
	}
	/// <summary>
	/// 小鸡烦躁
	/// </summary>
	IEnumerator CreatFanzao()
	{
        while (true)
        {
            yield return new WaitForSeconds(60);
            bool fanzao = GameDataControl.CreateInstance().IsCreatFanzao(m_ChickenStatus);
            if (fanzao)
            {
                m_ChickenBean.status = 3;
				checkStatus ();
				EventCenter.Broadcast (MyEventType.Store);
			}
        }
	}

	private string[] getStringArr(string parms) {
		// Splits on every colon, so "7:0:1" yields three parts and EatFoodChicken ignores it.
		return parms.Split (':');
	}
    
}
