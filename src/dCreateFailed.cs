/*
 * Chooses one of two failure messages depending on GameManager.clearFlag, each time the dialog is
 * shown.
 */
using UnityEngine;

public class dCreateFailed : MonoBehaviour {
    [SerializeField]
    private UILabel label;

    // Use this for initialization
    void OnEnable () {
        if (GameManager.Instance.clearFlag)
        {
            label.text = "很可惜...\n创造失败了\n※通关后亚当的经验值\n会达到MAX！\n请尽力的触摸+送礼\n提升他的好感度吧♪          ";
        }
        else {
            label.text = "很可惜…\n创造失败了\n作为代替，亚当获得了\n经验值        ";
        }

	}
}
