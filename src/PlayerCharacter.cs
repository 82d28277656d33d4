/*
 * Runs the same wander cycle in world space. Move targets are drawn within GameManager's X_L to
 * X_R and Y_B to Y_T bounds, and the move uses DOMove. The direction-flip coroutine runs when
 * moveNum is 2. OnMoveComplete clears tweenFlag and, while the object stays active, schedules the
 * next pick 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

public class PlayerCharacter : MonoBehaviour {
  private int moveNum;
  [SerializeField] private bool tweenFlag;
  [SerializeField] private Transform myTrans;
  [SerializeField] private Transform myChildTrans;
  [SerializeField] private SpriteRenderer mySPR;
  [SerializeField] private float scaleX;

  void Awake () {
    this.scaleX = this.myChildTrans.localScale.x;
  }

  void OnEnable () {
    OnRandomMove();
  }

  void OnDisable () {
    if (this.tweenFlag) {
      // Only the coroutine branch is cleared here, because disabling stops the coroutine before it
      // reaches OnMoveComplete.
      if (this.moveNum == 2) {
        this.tweenFlag = false;
      }
    } else {
      CancelInvoke("OnRandomMove");
    }
  }

  private void OnRandomMove () {
    if (this.tweenFlag) {
      return;
    }

    this.tweenFlag = true;
    // The integer range gives 0 to 2, so the direction animation runs one time in three.
    this.moveNum = Random.Range(0, 3);
    if (this.moveNum == 2) {
      StartCoroutine("OnDirectionAnime");
    } else {
      float x = Random.Range(GameManager.Instance.X_L, GameManager.Instance.X_R);
      float y = Random.Range(GameManager.Instance.Y_B, GameManager.Instance.Y_T);
      if (x > this.myTrans.position.x) {
        this.myChildTrans.setScaleX(this.scaleX);
      } else {
        this.myChildTrans.setScaleX(-this.scaleX);
      }
      this.myTrans.DOMove(new Vector3(x, y, y), 4, false).SetEase(Ease.Linear).OnComplete(OnMoveComplete);
      this.myChildTrans.DOLocalMoveY(8, .25f, false).SetLoops(16, LoopType.Yoyo);
    }
  }

  private IEnumerator OnDirectionAnime () {
    yield return new WaitForEndOfFrame();
    // Two or three iterations, each holding half a second per side, so the animation lasts 2 or 3
    // seconds.
    for (int i = Random.Range(2, 4); i > 0; i --) {
      this.myChildTrans.setScaleX(this.scaleX);
      yield return new WaitForSeconds(.5f);
      this.myChildTrans.setScaleX(-this.scaleX);
      yield return new WaitForSeconds(.5f);
    }
    OnMoveComplete();
  }

  public void OnMoveComplete () {
    this.tweenFlag = false;
    if (!gameObject.activeInHierarchy) {
      return;
    }
    Invoke("OnRandomMove", 1.5f);
  }
}
