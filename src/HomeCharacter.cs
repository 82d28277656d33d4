/*
 * Moves a character around a fixed local area in an endless cycle. OnRandomMove either starts a
 * four-second linear move while the child sprite bobs, or starts a coroutine that flips the
 * facing. Both paths end in OnMoveComplete, which schedules the next pick 1.5 seconds later.
 * tweenFlag stops cycles from overlapping, and OnDisable either clears it or cancels the pending
 * Invoke. A tap is passed to GameManager unless its scMoveLock is set, together with whether the
 * balloon was showing.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

public class HomeCharacter : MonoBehaviour {
  private int moveNum = 0;
  [SerializeField] private int createNum = 0;
  [SerializeField] private bool tweenFlag = false;
  [SerializeField] private bool balloonFlag;
  [SerializeField] private Transform myTrans;
  [SerializeField] private Transform myChildTrans;
  [SerializeField] private SpriteRenderer mySPR;
  [SerializeField] private BoxCollider myBox;
  [SerializeField] private GameObject balloon;
  [SerializeField] private float scaleX;

  void Awake () {
    this.scaleX = this.myChildTrans.localScale.x;
    this.ChangeSPR(this.mySPR.sprite);
  }

  void OnEnable () {
    OnRandomMove();
  }

  void OnDisable () {
    if (this.tweenFlag) {
      // Coroutines stop when the object is disabled, so the direction animation never reaches
      // OnMoveComplete; clearing the flag here lets OnEnable start a new cycle.
      if (moveNum > 2) {
        this.tweenFlag = false;
      }
    } else {
      CancelInvoke("OnRandomMove");
    }
  }

  private void OnRandomMove () {
    if (tweenFlag) {
      return;
    }

    this.tweenFlag = true;
    // The integer range gives 0 to 3, so only 3 takes the direction animation: one chance in four.
    moveNum = Random.Range(0, 4);
    if (moveNum > 2) {
      StartCoroutine("OnDirectionAnime");
    } else {
      float x = Random.Range(-550f, 550f);
      float y = Random.Range(-230f, 0f);
      if (x > this.myTrans.localPosition.x) {
        // Faces the child toward the target by using the positive or negative stored scaleX.
        this.myChildTrans.setScaleX(this.scaleX);
      } else {
        this.myChildTrans.setScaleX(-this.scaleX);
      }
      // The z value copies y, so a target at y = -200 is placed at z = -200.
      this.myTrans.DOLocalMove(new Vector3(x, y, y), 4, false).SetEase(Ease.Linear).OnComplete(OnMoveComplete);
      // Sixteen yoyo loops of 0.25 s each give 4 s of bobbing, which matches the 4 s move.
      this.myChildTrans.DOLocalMoveY(8, .25f, false).SetLoops(16, LoopType.Yoyo);
    }
  }

  private IEnumerator OnDirectionAnime () {
    yield return new WaitForEndOfFrame();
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

  public void OnTapOK () {
    this.myBox.enabled = true;
  }

  public bool OnShowBalloon () {
    if (this.balloonFlag) {
      return false;
    }
    this.balloonFlag = true;
    this.balloon.SetActive(true);
    return true;
  }

  public void OnTap () {
    Debug.Log("OnTap : " + name);
    if (GameManager.Instance.scMoveLock) {
      return;
    }
    GameManager.Instance.ShowHomeCharacter(this.createNum, this.balloonFlag);
    if (this.balloonFlag) {
      this.balloonFlag = false;
      this.balloon.SetActive(false);
    }
  }

  public void ChangeSPR (Sprite sp) {
    this.mySPR.sprite = sp;
    // The balloon height scales with the sprite, so a sprite 200 pixels tall puts the balloon at
    // 1.4.
    this.balloon.transform.localPositionY(sp.rect.height * .007f);
    gameObject.SetActive(true);
  }
}
