/*
 * Shows a hint chosen by the first selected word and keeps the close button disabled for 1.2
 * seconds.
 */
using UnityEngine;

public class dCreateHint : MonoBehaviour {

	[SerializeField]
	private UILabel hintLabel;

    [Multiline]
    [SerializeField]
    private string[] hintText;

    [SerializeField]
    private UIButton closeBtn;

    // Use this for initialization
	void OnEnable () {
        // Uses the same offset as CreateManager's step, so first word id 13 maps to hintText[0].
        hintLabel.text = hintText[GameManager.Instance.selectWordID[0] - 13];
	    closeBtn.isEnabled = false;
        Invoke("CloseOK" , 1.2f);
	}

    private void CloseOK()
    {
        closeBtn.isEnabled = true;
    }
}
