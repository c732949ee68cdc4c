/*
 * Owns a chicken's on-screen state: four action panels, the weight bar and label, and a size step
 * taken from weight. SetChickenStatus shows the panel for statuses 1 to 4 and hides the others,
 * and SetChickenWeight updates the bar, the label and the scale together. While enabled, a
 * coroutine runs once a minute and may ask GameDataControl for a new dropping at the parent's
 * position. Panels are shown and hidden through CanvasGroup, so they stay active but become
 * invisible and non-clickable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChickenData : BaseBehaviour
{
    /// <summary>
    /// Base scale captured in Awake; every size step multiplies this base, so repeated calls do not
    /// compound.
    /// </summary>
    private Vector2 m_ChickenScale;
    public GameObject StatusPos, EatGameObject, FanzaoGameObject, ShengbingGameObject,ChulanGameObjece;
    public Image m_PorgressBar;
    public Text m_ProgressTv;
    int m_Status;
    // Use this for initialization
    void Awake()
    {
        m_ChickenScale = transform.localScale;
    }
    IEnumerator creatBianBianIE;
    void OnEnable()
    {
        if (creatBianBianIE != null)
        {
            StopCoroutine(creatBianBianIE);
        }
        // Stops any running copy and starts a fresh one, so re-enabling never doubles the dirt rate
        // and the timer waits a whole minute again.
        creatBianBianIE = CreatBianBian();
        StartCoroutine(creatBianBianIE);
    }
    /// <summary>
    /// 生成便便
    /// </summary>
    /// <returns>The bian bian.</returns>
	IEnumerator CreatBianBian()
	{
        while (true)
        {
            yield return new WaitForSeconds(60);
            // A dropping is tried only while the shared count is below 5 and the parent stands at
            // x below 200 and y above -100. IsCreatBianBian then succeeds 1 time in 5 and raises
            // the count itself.
            if (GameDataControl.CreateInstance().GetBianBianNum < 5)
            {
                if (transform.parent.localPosition.x < 200)
                {
                    if (transform.parent.localPosition.y > -100)
                    {
                        bool ishave = GameDataControl.CreateInstance().IsCreatBianBian();
                        if (ishave)
                        {
                            EventCenter.Broadcast<Vector3>(MyEventType.CreatBianBian, transform.parent.localPosition);
                        }
                    }

				}
			}
            
        }
	}
    /// <summary>
	/// 设置体重
	/// </summary>
	/// <param name="currentWeight">体重.</param>
	public void SetChickenWeight(double currentWeight,double targetWeight){
        // Fill is current divided by target after converting both through strings to float: 2.5 of
        // 5 gives 0.5. A target of 0 gives infinity, or NaN when current is also 0.
        m_PorgressBar.fillAmount = float.Parse(currentWeight.ToString()) / float.Parse(targetWeight.ToString());
        // "#0.0" rounds to one decimal and keeps a leading zero: 2.46 shows "2.5", 0.3 shows
        // "0.3".
        m_ProgressTv.text = currentWeight.ToString("#0.0")+ "吨";
        SetChickenScale (float.Parse (currentWeight.ToString ()));
    }
    /// <summary>
    /// 设置小鸡大小
    /// </summary>
    /// <param name="weight">Weight.</param>
    private void SetChickenScale(float weight){
        // One-unit weight bands. For example, 2.4 gives 1.35 times the base scale and lifts the
        // status anchor to y 20; 5 and above gives 1.65 and 50.
        if (weight<1)
        {
			StatusPos.transform.localPosition = Vector3.zero;
			transform.localScale = m_ChickenScale*1;
		}else if (weight>=1&&weight<2)
		{
			StatusPos.transform.localPosition = new Vector3(0,10);
			transform.localScale = m_ChickenScale*1.25f;
		}else if (weight>=2&&weight<3)
		{
			StatusPos.transform.localPosition = new Vector3(0,20);
			transform.localScale = m_ChickenScale*1.35f;
		}else if (weight>=3&&weight<4)
		{
			StatusPos.transform.localPosition = new Vector3(0,30);
			transform.localScale = m_ChickenScale*1.45f;
		}else if (weight>=4&&weight<5)
		{
			StatusPos.transform.localPosition = new Vector3(0,40);
			transform.localScale = m_ChickenScale*1.55f;
		}else {
			StatusPos.transform.localPosition = new Vector3(0,50);
			transform.localScale = m_ChickenScale*1.65f;
		}
	}
	/// <summary>
	/// 设置龙的状态
	/// </summary>
	/// <param name="status">Status.</param>
	public void SetChickenStatus(int status){
		// Passing -1 hides every panel through the default branch but keeps the last real status
		// in m_Status.
		if (status != -1) {
			m_Status = status;
			Debug.Log ("鸡的状态"+m_Status);
		}
		switch (status) {
		case 1:
			ShowCanvas (EatGameObject);
			DismissCanvas (ShengbingGameObject);
			DismissCanvas (FanzaoGameObject);
			DismissCanvas (ChulanGameObjece);
			break;
		case 2:
			ShowCanvas (ShengbingGameObject);
			DismissCanvas (EatGameObject);
			DismissCanvas (FanzaoGameObject);
			DismissCanvas (ChulanGameObjece);
			break;
		case 3:
			ShowCanvas (FanzaoGameObject);
			DismissCanvas (ShengbingGameObject);
			DismissCanvas (EatGameObject);
			DismissCanvas (ChulanGameObjece);
			break;
		case 4:
			ShowCanvas (ChulanGameObjece);
			DismissCanvas (ShengbingGameObject);
			DismissCanvas (FanzaoGameObject);
			DismissCanvas (EatGameObject);
			break;
		default:
			DismissCanvas (EatGameObject);
			DismissCanvas (ShengbingGameObject);
			DismissCanvas (FanzaoGameObject);
			DismissCanvas (ChulanGameObjece);
			break;
		}
	}
	private void ShowCanvas(GameObject obj){
		// Each panel must carry a CanvasGroup; if it is missing, GetComponent returns null and the
		// next line throws.
		CanvasGroup canvasGroup = obj.GetComponent<CanvasGroup>();
		canvasGroup.alpha = 1;
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
	}
	private void DismissCanvas(GameObject obj){
		CanvasGroup canvasGroup = obj.GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0;
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
	}
}
