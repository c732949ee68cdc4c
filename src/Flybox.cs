/*
 * Sets a fixed target vector in Awake and creates a DOTween sequence in Start, with no tween added
 * to it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Flybox : MonoBehaviour {

	Tweener m_MoveTweener;
	Vector3 m_Vector3;
	Vector3 to_vector3;
	private Sequence sequence;
	void Awake(){
		to_vector3 = new Vector3 (0, 328f,0);
	}
	void Start () {
		sequence = DOTween.Sequence();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void dissmissAnimSuccess(){

	}
}
