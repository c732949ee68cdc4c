/*
 * Drives one chicken's sprite animation and its endless wandering inside a parent transform.
 * SetChickenDefaultStatus puts the parent back at the origin and starts a linear DOTween move to a
 * random target. Each move's completion picks the next target, so the walk loops until the tween
 * is killed in OnDisable or RewardMyChicken. SetChickenAnim picks a clip by weight (below 1 or
 * not), status and isBack, which SetChickenMove sets from the direction of travel. The eat, cure
 * and clean methods show an effect object and pass -1 to ChickenData, which hides all action
 * panels but keeps the stored status.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
public class ChickenAnim : BaseBehaviour {
	private ChickenData m_ChickenData;
	private Animator m_Animator;
	public GameObject EatFoodObj, EatSuperFoodObj, CureObj, CleanBugObj;
	private double m_Weight;
	private int m_ChickenID;
	/// <summary>
	/// Snapshot of the parent's local position, refreshed by SetChickenPos and SetChickenMove
	/// before any comparison.
	/// </summary>
	private Vector3 m_ParentPos;
	/// <summary>
	/// posX and posY hold the previous target, which GetNextPos measures the next one against.
	/// </summary>
	private float posX;
	private float posY;
    Tweener m_MoveTweener;
    public int mStatus;
	/// <summary>
	/// True while the current target has a larger y than the start of the leg; selects the
	/// back-facing clips for statuses 1 and 3, and status 4 when big.
	/// </summary>
	private bool isBack;
	void Awake(){
		m_ChickenData = GetComponent<ChickenData> ();
		m_Animator = GetComponent<Animator> ();
		m_ParentPos = transform.parent.localPosition;
	}
	void OnDisable ()
	{
        if (m_MoveTweener != null)
        {
            m_MoveTweener.Kill();
        }
	}
	/// <summary>
	/// SetChickenPos must run before SetChickenMove so the first target is measured from the
	/// origin. SetChickenMove replays the old mStatus, and the final SetChickenAnim then applies
	/// the new status and pauses or resumes the tween just created.
	/// </summary>
	public void SetChickenDefaultStatus(int chickenId,int status,double weight){
		m_ChickenID = chickenId;
		m_Weight = weight;
		SetChickenPos ();
		SetChickenMove ();
		SetChickenAnim (status);
	}
	public void ResetChickenWeight(double weight){
		m_Weight = weight;
	}
	public void SetChickenAnim(int status){
		mStatus = status;
		if (m_Animator != null) {
			// A weight of exactly 1 already uses the Big clips; 0.9 uses the Little ones.
			if (m_Weight < 1) {
                switch (status)
                {
                    case 1:
						if (isBack)
						{
							m_Animator.Play("LittledragonbackMove");
						}
						else
						{
							m_Animator.Play("LittltChickenMove");
						}
                        break;
                    case 2:
                        m_Animator.Play("LittleChickenShengbing");
                        break;
                    case 3:

					
						Debug.Log("long烦躁" + isBack.ToString());
						if (isBack)
						{
							m_Animator.Play("Littledrogonbackfanzao");

						}
						else
						{
							m_Animator.Play("LittleChickenFanzao");
						}
                        break;
                    case 4:
                        m_Animator.Play("LittltChickenMove");
                        break;
                    case 5:
                        m_Animator.Play("LittleChickenNormal");
                        break;
                    default:
                        m_Animator.Play("LittltChickenMove");
                        break;
                }
			} else {
				switch (status) {
                    case 1:
						if (isBack)
						{
							m_Animator.Play("BigDragonBackMove");
						}
						else
						{
							m_Animator.Play("BigChickenMove");
						}
						break;
                    case 2:
                        m_Animator.Play("BigChickenShengbing");
                        break;
                    case 3:
						Debug.Log("long烦躁2" + isBack.ToString());
						if (isBack)
						{
							m_Animator.Play("BigDragonBackFanzao");
						}
						else
						{
							m_Animator.Play("BigChickenFanzao");
						}
                        break;
                    case 4:
						if (isBack)
						{
							m_Animator.Play("BigDragonBackMove");
						}
						else
						{
							m_Animator.Play("BigChickenMove");
						}
                        break;
                    case 5:
                        m_Animator.Play("BigChickenNormal");
                        break;
                    default:
                        m_Animator.Play("BigChickenMove");
                        break;
				}
			}
		} 
		// Statuses 2 and 5 freeze the walk in place; any other status resumes the same tween from
		// where it stopped.
		if (status == 2 || status == 5) {
			if (m_MoveTweener != null) {
				m_MoveTweener.Pause ();
			}
		} else {
			if (m_MoveTweener != null) {
				m_MoveTweener.Play ();
			}
		}
	}
	void Update(){
		// Pins the sprite onto its parent and derives depth from the parent's y: parent y 200
		// gives z 1200, and y -180 gives z 820.
		transform.localPosition = new Vector3 (0, 0,Mathf.Abs(transform.parent.localPosition.y+1000));
	}
	private void SetChickenPos(){
		// Also zeroes posX and posY, so the first target must be more than 50 units from 0 on each
		// axis.
		transform.parent.localPosition = Vector3.zero;
		m_ParentPos = transform.parent.localPosition;
		posX = m_ParentPos.x;
		posY = m_ParentPos.y;
	}
	private void SetChickenMove(){
		Vector3 nextPos = GetNextPos ();
		m_ParentPos = transform.parent.localPosition;
		// Mirrors the sprite about Y when heading right, since the default facing is used for left
		// or straight moves.
		if (nextPos.x>m_ParentPos.x) {
			transform.rotation = Quaternion.Euler (0, 180, 0);
		} else {
			transform.rotation = Quaternion.Euler (0, 0, 0);
		}
		if (nextPos.y>m_ParentPos.y) {
			Debug.Log ("小龙向上走");
			isBack = true;

		} else {
			Debug.Log ("小龙向下走");
			isBack = false;
		}
		// Replays the current status so the direction-dependent clips match the new isBack.
		SetChickenAnim (mStatus);
		// Constant speed of 60 units per second: a 300-unit leg takes 5 seconds.
		float duration = Vector3.Distance (transform.parent.localPosition, nextPos) / 60;
        // OnComplete calls MoveAnimEnd, which calls this method again and chains the next leg.
        m_MoveTweener = transform.parent.DOLocalMove(nextPos, duration).SetEase (Ease.Linear).OnComplete(MoveAnimEnd);
	}
	/// <summary>
	/// 小鸡移动动画停止
	/// </summary>
	void MoveAnimEnd(){
		SetChickenMove ();
	}
	/// <summary>
	/// 获取下一个坐标
	/// </summary>
	private Vector3 GetNextPos(){
		float xPos = 0;
		float exPos = 0;
		// Retries until the new target is more than 50 units from the last target, so each step is
		// visibly long.
		do{
			xPos = UnityEngine.Random.Range(-300f,300f);
			exPos = posX - xPos;
		}while(Mathf.Abs(exPos)<=50);
		posX = xPos;


		float yPos = 0;
		float eyPos = 0;
		do{
			yPos = UnityEngine.Random.Range(-180f,230f);
			eyPos = posY - yPos;
		}while(Mathf.Abs(eyPos)<=50);
		posY = yPos;
		// The target's z is the chicken ID, so after the first leg the parent's local z stays at
		// that ID.
		return new Vector3 (posX, posY,m_ChickenID);
	}

	/// <summary>
	/// 小鸡吃饲料
	/// </summary>
	public void ChickenEatFoodAnim(){
		// Status 5 plays the Normal clip and pauses the walk while eating; mStatus stays 5 until
		// ChickenControl.checkStatus sets the real status.
		SetChickenAnim (5);
		EatFoodObj.SetActive(true);
		m_ChickenData.SetChickenStatus (-1);
	}
	/// <summary>
	/// 小鸡吃加速包
	/// </summary>
	public void ChickenEatSuperFoodAnim(){
		SetChickenAnim (5);
		EatSuperFoodObj.SetActive(true);
		m_ChickenData.SetChickenStatus (-1);
	}
	/// <summary>
	/// 生病点击
	/// </summary>
	public void ChickenCureAnim(){
		// Cure and clean only show their effect objects; the walk and clip are left as they are.
		CureObj.SetActive (true);
		m_ChickenData.SetChickenStatus (-1);
	}
	/// <summary>
	/// 烦躁点击
	/// </summary>
	public void CleanBugAnim(){
		CleanBugObj.SetActive (true);
		m_ChickenData.SetChickenStatus (-1);
	}
	/// <summary>
	/// 小鸡奖励
	/// </summary>
	public void RewardMyChicken(){
		if (m_MoveTweener != null) {
			// Killing the wander tween keeps it from moving the parent against the reward move.
			m_MoveTweener.Kill ();
		}
		transform.parent.DOScale (0.3f, 1);
		// Shrinks to 0.3 and flies to the shop in parallel over 1 second; DOMove targets a
		// world-space position, unlike the local moves used for wandering.
		transform.parent.DOMove (GameDataControl.CreateInstance ().GetRewardShopPos, 1).OnComplete (RewardAnimEnd);
	}
	/// <summary>
	/// 小鸡出售动画
	/// </summary>
	private void RewardAnimEnd(){
		// Removes the chicken from the shared list before destroying the parent, so a later
		// refresh no longer finds it.
		GameDataControl.CreateInstance ().GetSellChicken(m_ChickenID);
		DestroyMyObj (transform.parent);
	}
	void OnMouseDown(){
		GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playCrowAudio();
	}
}
