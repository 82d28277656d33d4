/*
 * Shows the icon and held count for GameManager.selectItem, the item CreateManager.OnCreateConfirm
 * just added.
 */
using UnityEngine;

public class dCreateItem : MonoBehaviour {
    [SerializeField]
    private UISprite itemSP;
    [SerializeField]
    private UILabel itemLB;

    // Use this for initialization
    void OnEnable () {
        itemSP.spriteName = "item_" + GameManager.Instance.selectItem;
        itemLB.text = string.Format("所持数 {0}个", GameManager.Instance.consumeItems[GameManager.Instance.selectItem]);
     }
}
