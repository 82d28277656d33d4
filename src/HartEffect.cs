/*
 * On enable, glides to the manager's heart target in 0.5 s, then hides itself and credits the
 * heart.
 */
using UnityEngine;
using DG.Tweening;

//ハート
public class HartEffect : MonoBehaviour
{
	[SerializeField]Transform myTrans;

	void OnEnable()
	{
		//表示されたら0.5秒かけてハートを吸収
		myTrans.DOMove(GameManager.Instance.hartTarget.position, 0.5f).OnComplete(MoveComp);
	}

	void MoveComp()
	{
		gameObject.SetActive(false);
		//ハートBPを獲得
		GameManager.Instance.getHart();


	}
}
