/*
 * On every show, joins the three words that CreateManager.OnOk stored in sWords with plus signs.
 */
using UnityEngine;

public class dCreateConfirm : MonoBehaviour {
    [SerializeField]
    private UILabel selectWordLabel;

    // Use this for initialization
    void OnEnable () {
        string word1 = GameManager.Instance.sWords[0];
        string word2 = GameManager.Instance.sWords[1];
        string word3 = GameManager.Instance.sWords[2];

        selectWordLabel.text = string.Format("{0} ＋ {1} ＋ {2}", word1, word2, word3);
    }
}
