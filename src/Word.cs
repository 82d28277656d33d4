/*
 * A tappable word button. It shows a word from GameManager and scales in from zero each time it is
 * enabled. changeState gives it a new id, text and position, and tapping sends its id and current
 * text to the create manager.
 */
using UnityEngine;
using DG.Tweening;
public class Word : MonoBehaviour {

    [SerializeField]
    public float size;							// 単語の表示サイズ

    [SerializeField]
    public int id;							// 単語ID.

    [SerializeField]
    public int num;							// 何番目の単語か、かどうかを格納.

		[SerializeField]
	private float delay;						// 遅延時間.

    [SerializeField]
    private Transform myTrans;             // 自身.

    [SerializeField]
    private UIButton myBtn;             // 自身のボタン.

    [SerializeField]
    private UILabel myLabel;            // 単語.

    private void Start() {
        // When createCount is 6, the label keeps its current text instead of reading from
        // GameManager.words.
        if (GameManager.Instance.createCount == 6) {
            return;
        }

		// 単語の表示.
        myLabel.text = GameManager.Instance.words[id];
    }

    private void OnEnable() {
		// 表示.
        myTrans.setScaleXY(0);
        myTrans.DOScale(Vector3.one * size, 0.5f).SetDelay(delay);
    }

    public void changeState(int cId,string cText,Vector3 vec) {
        // Resets size to 1, so the next enable scales the word to full size.
        size = 1;
		id = cId;
        myLabel.text = cText;
        myTrans.localPositionXY(vec);
    }

	public void OnTap() {
        GameManager.Instance.createManager.SetWord(id,myLabel.text);
	}
}
