/*
 * Closing message for the clear dialog. When eveRankFlag is set, Start shifts eve and label and
 * shows label2. OnClose hides the extras, brings back the dialog manager's shared close button at
 * a fixed spot, re-centres the label and swaps in a new message.
 */
using UnityEngine;

public class dClear : MonoBehaviour {
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private GameObject label2;

    [SerializeField]
    private GameObject btn;
    [SerializeField]
    private GameObject eve;

    // Use this for initialization
    void Start () {
        // Start runs once per object, so this shift applies only on the first activation.
        if (GameManager.Instance.eveRankFlag)
        {
            eve.transform.localPositionY(-20f);
            label.transform.localPositionY(115f);

            label2.SetActive(true);
        }
    }
    public void OnClose()
    {
        label2.SetActive(false);

        eve.SetActive(false);
        btn.SetActive(false);
        
		GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(true);
        GameManager.Instance.dialogManager.closeBtn.transform.localPositionXY(330f, 215.0f);
        
		label.transform.localPositionY(0f);
        label.text = "和拟人化的亚当的好感度到达了MAX之后\n就能看到你没有选的另一个\n结局的故事...！\n以故事达成率100%为目标吧！             ";
    }
}
