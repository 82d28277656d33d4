/*
 * Editor-time switch: when Unity calls OnValidate and cancel is off, showTestModeON makes every
 * listed sprite opaque and activates every listed object, or makes them all transparent and
 * deactivates them.
 */
using UnityEngine;

public class TestModeSetting : MonoBehaviour {

    [SerializeField]
    private bool showTestModeON;

    [SerializeField]
    private UISprite[] screenUISP;
    [SerializeField]
    private GameObject[] screenContent;
    /// <summary>
    /// cancel starts true, so nothing changes until it is unchecked.
    /// </summary>
    [SerializeField]
    private bool cancel = true;

    private void OnValidate() {
        if(cancel) {
            return;
        }

        if (showTestModeON) {
            foreach(UISprite pl in screenUISP) {
                pl.alpha = 1.0f;
            }
            foreach(GameObject pl in screenContent) {
                pl.SetActive(true);
            }
        }
        else {
            foreach (UISprite pl in screenUISP) {
                pl.alpha = 0.0f;
            }
            foreach (GameObject pl in screenContent) {
                pl.SetActive(false);
            }
        }
    }

}
