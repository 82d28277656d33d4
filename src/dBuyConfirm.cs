/*
 * Purchase-quantity dialog for GameManager.selectItem. The left and right buttons step the count
 * between 1 and 10 by disabling themselves at each end. Every change writes the count back to
 * selectItemBuyCount and redraws the label.
 */
using UnityEngine;

public class dBuyConfirm : MonoBehaviour {
    [SerializeField]
    private int count;

    [SerializeField]
    private UISprite itemIcon;
    [SerializeField]
    private UILabel itemLabel;
    [SerializeField]
    private UILabel countLabel;

    [SerializeField]
    private UIButton LBtn;
    [SerializeField]
    private UIButton RBtn;

    // Use this for initialization
    void OnEnable () {
	    int item = GameManager.Instance.selectItem;
	    count = 1;

	    LBtn.isEnabled = false;
	    // For item 5 the right button starts disabled, so its count stays at 1.
	    RBtn.isEnabled = item != 5;

	    GameManager.Instance.selectItemBuyCount = 1;
	    itemLabel.text = string.Format("{0}", GameManager.Instance.getSelectItemName());
	    itemIcon.spriteName = string.Format("item_{0}", item);
	    itemIcon.MakePixelPerfect();

	    ShowUpdate();
    }

    private void ShowUpdate()
    {
		GameManager.Instance.selectItemBuyCount = count;
        // Shows the count alongside the per-item value from getItemValue; the value is not
        // multiplied by the count.
        countLabel.text = string.Format("{0}个 {1}BP", count, GameManager.Instance.getItemValue(GameManager.Instance.selectItem));
    }

    public void OnLeft()
    {
        count--;

        LBtn.isEnabled = count != 1;
        RBtn.isEnabled = true;
		ShowUpdate();
    }
    public void OnRight()
    {
        count++;

        LBtn.isEnabled = true;
        RBtn.isEnabled = count != 10;
		ShowUpdate();
    }
}
