/*
 * After a purchase, shows the selected item's name and icon and how many the player now holds,
 * read from consumeItems by item id.
 */
using UnityEngine;

public class dBuySuccess : MonoBehaviour {
    [SerializeField]
    private UISprite itemIcon;
    [SerializeField]
    private UILabel itemLabel;
    [SerializeField]
    private UILabel countLabel;


    // Use this for initialization
    void OnEnable () {
  	    int item = GameManager.Instance.selectItem;

        itemLabel.text = GameManager.Instance.getSelectItemName();
        countLabel.text = string.Format("所持数 {0}个", GameManager.Instance.consumeItems[item]);
        itemIcon.spriteName = string.Format("item_{0}", item);
        itemIcon.MakePixelPerfect();
    }
}
