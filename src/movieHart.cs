/*
 * A pulsing, tappable heart. Awake builds one looping scale-and-rise sequence, which OnEnable
 * resumes while fading the sprite in and OnDisable pauses after resetting its alpha to 0. Tapping
 * hides the heart, sets GameManager.movieBPTime, spawns a particle at the sprite and opens the ads
 * dialog.
 */
using UnityEngine;
using DG.Tweening;

public class movieHart : MonoBehaviour {

    [SerializeField]
    private Transform myTrans;          // 自身のトランスフォーム

    [SerializeField]
    private Transform mySPTrans;        // 表示している画像のトランスフォーム

    [SerializeField]
    private SphereCollider myCollider;  // 当たり判定

    [SerializeField]
    private UISprite mySP;          // 表示しているスプライト

    [SerializeField]
    private Vector3 tweenScale;     // トゥイニングの大きさ

    [SerializeField]
    private Sequence myseq;             // シーケンスオブジェクト

    private void Awake() {
        myseq = DOTween.Sequence();
        myseq.Append(mySPTrans.DOScale(tweenScale, 1.0f));
        // Join runs the rise alongside the scale. The Yoyo loop applies to the whole sequence,
        // playing it forward and then backward forever.
        myseq.Join(mySPTrans.DOLocalMoveY(10.0f, 1.75f)).SetLoops(-1, LoopType.Yoyo);

    }
    private void OnEnable() {
        DOTween.To(() => mySP.alpha, i => mySP.alpha = i, 1.0f, 0.75f);
        myseq.Play();
    }

    private void OnDisable() {
        // Resetting alpha here makes the fade in OnEnable start from fully transparent.
        mySP.alpha = 0.0f;
        myseq.Pause();
    }

    public void OnTap() {
        this.gameObject.SetActive(false);
        GameManager.Instance.movieBPTime = 1000.0f;
        GameManager.Instance.OnBPParticle(mySPTrans.position);
        GameManager.Instance.dialogManager.ShowUnityAds();
    }


}
