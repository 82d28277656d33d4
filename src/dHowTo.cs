/*
 * A three-page how-to viewer. Left and right step the page, and each step swaps the sprite
 * howtoplay_{page} and the matching text entry.
 */
using UnityEngine;

public class dHowTo : MonoBehaviour {
    /// <summary>
    /// Not reset here, so it starts at 0 and keeps its last value afterwards. The range 0 to 2 is
    /// held only by LBtn disabling at 0 and RBtn at 2.
    /// </summary>
    private int page;

    [SerializeField]
    private UIButton LBtn;

    [SerializeField]
    private UIButton RBtn;

    [SerializeField]
    private UISprite HowToSP;

    [SerializeField]
    private UILabel HowToText;

    [Multiline]
    [SerializeField]
    private string[] text;

    public void OnLeft()
    {
        page--;

        LBtn.isEnabled = page != 0;
        RBtn.isEnabled = true;

        HowToSP.spriteName = "howtoplay_" + page;

        HowToText.text = text[page];
    }

    public void OnRight()
    {
        page++;

        LBtn.isEnabled = true;
        RBtn.isEnabled = page != 2;

        HowToSP.spriteName = "howtoplay_" + page;

        HowToText.text = text[page];
    }
}
