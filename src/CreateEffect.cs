/*
 * Public hooks that pass effect cues to GameManager: each method plays a sound, emits a fixed
 * number of particles from its shared particle systems, or shows or hides a shared UI object such
 * as the white overlay or the end button.
 */
using UnityEngine;

public class CreateEffect : MonoBehaviour {
    public void HideWhite() {
        GameManager.Instance.LevelUPSE();
        GameManager.Instance.loadManager.white.gameObject.SetActive(false);
    }

    public void ShowCreateEffect() {
        GameManager.Instance.CreatePartcle.Emit(25);
    }

    public void ShowEvoEffect1() {
        GameManager.Instance.CreatePartcle.Emit(25);
        GameManager.Instance.LPUPPartcle1.Emit(10);
        GameManager.Instance.LPUPPartcle2.Emit(10);        
    }
    public void ShowEvoEffect2() {
        GameManager.Instance.FeatherPartcle.Emit(30);
    }

    public void EndOK() {
        Debug.Log("EndOK");
        GameManager.Instance.GoodSE();
        GameManager.Instance.loadManager.endButton.SetActive(true);
    }
}
