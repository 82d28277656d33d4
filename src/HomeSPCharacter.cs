/*
 * Plays a show animation each time the object is enabled and a hide animation when it is tapped,
 * with animeFlag blocking taps and restarts while either animation plays. The text frame appears
 * only after the show clip ends. A tap turns on the next button and hides the frame; when the hide
 * clip ends, the button turns off and the object deactivates itself, so the next enable shows it
 * again.
 */
using UnityEngine;
using System.Collections;

public class HomeSPCharacter : MonoBehaviour {
  [SerializeField] private bool animeFlag;
  [SerializeField] private Animation myAnime;

  [SerializeField] private UILabel myLabel;
  [SerializeField] private GameObject nextBtn;
  [SerializeField] private GameObject textFrame;

  void Start () {}

  void OnEnable () {
    ShowSPCharacter();
  }

  public void OnTap () {
    if (this.animeFlag) {
      return;
    }
    this.nextBtn.SetActive(true);
    this.HideSPCharacter();
  }

  private void ShowSPCharacter () {
    if (this.animeFlag) {
      return;
    }
    StartCoroutine("AnimationEnd", true);
  }

  private void HideSPCharacter () {
    this.textFrame.SetActive(false);
    StartCoroutine("AnimationEnd", false);
  }

  private IEnumerator AnimationEnd (bool show) {
    this.animeFlag = true;
    yield return new WaitForEndOfFrame();
    if (show) {
      this.myAnime.Play("showSPCharacter");
    } else {
      this.myAnime.Play("hideSPCharacter");
    }
    // Polls once per frame until the clip stops, then calls the matching end handler.
    while (this.myAnime.isPlaying) {
      yield return new WaitForEndOfFrame();
    }
    if (show) {
      this.ShowAnimeEnd();
    } else {
      this.HideAnimeEnd();
    }
  }

  private void ShowAnimeEnd () {
    this.animeFlag = false;
    this.textFrame.SetActive(true);
  }

  private void HideAnimeEnd () {
    this.animeFlag = false;
    this.nextBtn.SetActive(false);
    gameObject.SetActive(false);
  }
}
