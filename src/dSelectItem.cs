/*
 * Gift-item picker over six consumable items. Each enable turns a button on only when the player
 * holds at least one of that item. Choosing an item stores it in GameManager.selectItem and opens
 * the gift dialog. Item 5 is first checked against the selected character's stage and affection;
 * if refused, the select panel is swapped for a failed panel and the shared close button is hidden
 * until OnBack restores both.
 */
using UnityEngine;

public class dSelectItem : MonoBehaviour {
	[SerializeField]
	private UIButton[] itemBtns;
	[SerializeField]
	private UILabel[] itemLabels;
	[SerializeField]
	private UILabel failedLabel;

	[SerializeField]
	private GameObject select;
	[SerializeField]
	private GameObject failed;

    void OnEnable()
    {
		OnUpdateItemCount();
    }

    void OnUpdateItemCount()
    {
        // Covers ids 0 through 5 inclusive, so itemBtns, itemLabels and consumeItems need at least
        // six entries.
        for (int i = 0; i <= 5; i++)
        {
            if (GameManager.Instance.consumeItems[i] == 0)
            {
                itemBtns[i].isEnabled = false;
                itemLabels[i].text = "所持数 0个";
            }
            else
            {
                itemBtns[i].isEnabled = true;
                itemLabels[i].text = string.Format("所持数 {0}个", GameManager.Instance.consumeItems[i]);
            }
        }
    }

    /// <summary>
    /// The id arrives as text from the button and is parsed with int.Parse, which throws on
    /// non-numeric input.
    /// </summary>
    public void selectItem(string num)
    {
        int item = int.Parse(num);
        // Item 5 is refused at stage 2, at stage 1 when tempID is 10, and otherwise when the stage
        // isn't confirmed or affection is below 1.0. Each refusal returns before selectItem is
        // set.
        if (item == 5)
        {
            if (GameManager.Instance.getSelectCharaStage() == 2)
            {
				select.SetActive(false);
				failed.SetActive(true);
				failedLabel.text = "已经是最终形态了\n不能使用！        ";
				GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                return;
            }
            else {
                if (GameManager.Instance.tempID == 10 && GameManager.Instance.getSelectCharaStage() == 1)
                {
					select.SetActive(false);
					failed.SetActive(true);
                    failedLabel.text = "已经是最终形态了\n不能使用！        ";
					GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                    return;
                }

                // 1.0 is the full mark, so a percentage of 0.99 is still refused.
                if (!GameManager.Instance.getNowStageCharaConfirm() || GameManager.Instance.getSelectCharaLPPercent() < 1.0f)
                {
					select.SetActive(false);
					failed.SetActive(true);
                    failedLabel.text = "好感度没有达到100%\n不能使用！       ";
					GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(false);
                    return;
                }
            }
        }

        GameManager.Instance.selectItem = item;
        GameManager.Instance.dialogManager.ShowGiftItem();
    }
    public void OnBack()
    {
        select.SetActive(true);
        failed.SetActive(false);
		GameManager.Instance.dialogManager.closeBtn.gameObject.SetActive(true);
    }
}
