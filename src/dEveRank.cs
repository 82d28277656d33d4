/*
 * Shows the sprite for the rank from getEveRank and writes that rank into the label text.
 */
using UnityEngine;

public class dEveRank : MonoBehaviour {
    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UISprite eveRank;

    // Use this for initialization
    void OnEnable () {
        int rank = GameManager.Instance.getEveRank();
        eveRank.spriteName = "skill_0" + rank;
        label.text = string.Format("在首页画面点击BP的时候\n所得的点数将变成+{0}         ", rank);
    }
}
