/*
 * Heart pickup: a looping scale-and-bob sequence built once plays while enabled and pauses when
 * disabled, the sprite fades in on each enable, and a tap hides the heart and spawns particles at
 * its position.
 */
using UnityEngine;
using DG.Tweening;

//BP用ハート
public class Hart : MonoBehaviour
{
	[SerializeField]Transform myTrans, mySPTrans;
	[SerializeField]SphereCollider myCollider;
	[SerializeField]UISprite mySP;

	[SerializeField] Vector3 tweenScale;
	[SerializeField]Sequence myseq;

	//初回だけ取得
	void Awake()
	{
		//ずっとアニメ設定
		myseq = DOTween.Sequence();
		myseq.Append(mySPTrans.DOScale(tweenScale, 1));
		// Join returns the sequence, so SetLoops covers the whole 1.75 s sequence and yoyos it
		// forever.
		myseq.Join(mySPTrans.DOLocalMoveY(10, 1.75F)).SetLoops(-1, LoopType.Yoyo);
	}

	//表示時
	void OnEnable()
	{
		//現れる前に入力出来ないようにしておく
		DOTween.To(() => mySP.alpha, (p) =>
		{
			mySP.alpha = p;
		}, 1, 0.75f);

		myseq.Play();
	}

	//非表示時
	void OnDisable()
	{
		mySP.alpha = 0;
		myseq.Pause();
	}

	//マッサージのタップ
	public void OnTap()
	{
		//ハートが押せなくて拡張BPゲットできないため一時的に非アクティブにする
		gameObject.SetActive(false);

		//パーティクル表示
		GameManager.Instance.OnBPParticle(mySPTrans.position);
	}
}
