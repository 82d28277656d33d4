/*
 * Shows the name and icon of the item picked in dSelectItem, refreshed on every enable.
 */
using UnityEngine;

public class dGiftItem : MonoBehaviour {
    [SerializeField]
    private UISprite itemIcon;
    [SerializeField]
    private UILabel itemLabel;
    
    // Use this for initialization
    void OnEnable () {
        itemLabel.text = GameManager.Instance.getSelectItemName();
        itemIcon.spriteName = string.Format("item_{0}", GameManager.Instance.selectItem);
        itemIcon.MakePixelPerfect();
    }
}
