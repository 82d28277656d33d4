/*
 * A screen where the player fills three word slots to create something. SetSelect opens a slot's
 * word panel, the panel reports the choice through SetWord, and the OK button unlocks once all
 * three slots hold an id. OnOk copies the choice into GameManager and opens a confirm dialog,
 * whose answer comes back to OnCreateConfirm. Normally the first word fixes which second and third
 * words succeed; once createCount reaches 6, the screen switches for good into a mode where three
 * identical ids create an item.
 */
using UnityEngine;
using DG.Tweening;

public class CreateManager : ScreenManager {
	/// <summary>
	/// Index of the slot whose word panel is open, or -1 when none is open.
	/// </summary>
	[SerializeField]
	private int selectBoxNum;
	/// <summary>
	/// Chosen word id per slot; -1 marks an empty slot.
	/// </summary>
	[SerializeField]
	private int[] selectID;

	[SerializeField]
	private GameObject[] words;
    [SerializeField]
    private UILabel[] wordLabels;

	[SerializeField]
	private UILabel valueLabel;

	[SerializeField]
	private UIButton[] setBtn;
	[SerializeField]
	private UIButton okBtn;

    [SerializeField]
    private UISprite createTitle;

    [SerializeField]
    private GameObject yodare;

	/// <summary>
	/// Indexed by the first word's id minus 13, giving the second-word id that pairs with it.
	/// freeWords2 does the same for the third word.
	/// </summary>
	[SerializeField]
	private int[] freeWords1;
	[SerializeField]
	private int[] freeWords2;


    [SerializeField]
    private string[] defaultWord;
    [SerializeField]
    private string[] defaultCompWord;

    [SerializeField]
    private Transform botti;

	[SerializeField]
	private Word[] first;
	[SerializeField]
	private Word[] second;
	[SerializeField]
	private Word[] third;

	[SerializeField]
	private Vector3[] compVecs;

    /// <summary>
    /// Set on the first enable with createCount 6 and never cleared here. It switches
    /// OnCreateConfirm to the item rule and stops SetWord from resizing words.
    /// </summary>
    [SerializeField]
	private bool compFlag;
	[SerializeField]
	private string[] compWords;
	// Use this for initialization
	void OnEnable()
	{
		// Every enable clears all selections, so a reopened screen always starts empty.
		selectBoxNum = -1;
		selectID[0] = -1;
		selectID[1] = -1;
		selectID[2] = -1;

		words[0].SetActive(false);
		words[1].SetActive(false);
		words[2].SetActive(false);

		wordLabels[0].alpha = 0.25f;
		wordLabels[1].alpha = 0.25f;
		wordLabels[2].alpha = 0.25f;

		okBtn.isEnabled = false;

		setBtn[0].isEnabled = true;
		setBtn[1].isEnabled = true;
		setBtn[2].isEnabled = true;

        // Starts low; ShowComplete later slides it up to -320.
        botti.transform.localPositionY( -470.0f );

		if (GameManager.Instance.createCount != 6)
		{

			wordLabels[0].text = defaultWord[ 0 ];
			wordLabels[1].text = defaultWord[ 1 ];
			wordLabels[2].text = defaultWord[ 2 ];

			if (GameManager.Instance.TutorialFlag)
			{
				valueLabel.text = "BP 0消费";
			}
			else
			{
				valueLabel.text = "BP 20消费";
			}
		}
		else
		{
			// The mode layout was already built on an earlier enable, so only the placeholder
			// labels need restoring.
			if (compFlag)
			{
				wordLabels[0].text = defaultWord[0];
				wordLabels[1].text = defaultWord[1];
				wordLabels[2].text = defaultWord[2];
				return;
			}

			createTitle.spriteName = "main_txt_3";
			createTitle.MakePixelPerfect();
			yodare.SetActive(true);
			GameManager.Instance.dialogManager.ShowCharaMax();
			compFlag = true;

			// Overwriting defaultWord means later SetSelect calls and the post-creation reset show
			// these placeholders too.
			defaultWord[0] = "道具关键词①  ";
			defaultWord[1] = "道具关键词②  ";
			defaultWord[2] = "道具关键词③  ";

			wordLabels[0].text = defaultWord[0];
			wordLabels[1].text = defaultWord[1];
			wordLabels[2].text = defaultWord[2];

			wordLabels[0].spacingX = -1;
			wordLabels[1].spacingX = -1;
			wordLabels[2].spacingX = -1;

			valueLabel.text = "BP 50消费";
			GameManager.Instance.createValue = 50;

			// Re-shows the first five entries of the first panel, which HideFixWord may have
			// hidden.
			words[0].transform.GetChild(0).gameObject.SetActive(true);
			words[0].transform.GetChild(1).gameObject.SetActive(true);
			words[0].transform.GetChild(2).gameObject.SetActive(true);
			words[0].transform.GetChild(3).gameObject.SetActive(true);
			words[0].transform.GetChild(4).gameObject.SetActive(true);

			third[5].gameObject.SetActive(true);

			// Each loop fills the first five Words with their own block of compWords (0-4, 5-9,
			// 10-14) and hides the rest. Positions are rotated by rand: with rand 3, index 0 takes
			// compVecs[3] and index 2 takes compVecs[Repeat(5,5)] = compVecs[0]. This loop's rand
			// is 1 to 4, so its layout is always shifted.
			int index = 0;
			int rand = UnityEngine.Random.Range(0, 4) + 1;
			foreach (Word item in first)
			{
				if (index < 5) {
					item.changeState (index, compWords [index], compVecs [(int)(Mathf.Repeat(index+rand, 5))]);
				} else {
					item.gameObject.SetActive (false);
				}
				index++;
			}

			index = 0;
			// Here rand is 2 to 5; a 5 wraps to 0 and leaves the order unrotated.
			rand = UnityEngine.Random.Range(0, 4) + 2;
			foreach (Word item in second)
			{
				if (index < 5) {
					item.changeState (index, compWords [index+5], compVecs [(int)(Mathf.Repeat(index+rand, 5))]);
				} else {
					item.gameObject.SetActive (false);
				}
				index++;
			}

			index = 0;
			rand = UnityEngine.Random.Range(0, 4) + 3;
			foreach (Word item in third)
			{
				if (index < 5) {
					item.changeState (index, compWords [index+10], compVecs [(int)(Mathf.Repeat(index+rand, 5))]);
				}
				else {
					item.gameObject.SetActive (false);
				}
				index++;
			}
        }
	}

    /// <summary>
    /// Runs after the base show finishes, then animates botti from -470 to -320 over half a second.
    /// </summary>
    protected override void ShowComplete()
    {
        base.ShowComplete();

        botti.DOLocalMoveY( -320f, 0.5f );
    }


	public void SelectFirstBox()
	{
		SetSelect(0);
	}
	public void SelectSecondBox()
	{
		SetSelect(1);
	}
	public void SelectThirdBox()
	{
		SetSelect(2);
	}

	/// <summary>
	/// Picking the slot that is already open does nothing. Otherwise the previously open panel is
	/// closed and its button re-enabled. The new slot's id is cleared, so OK stays off until that
	/// slot is filled again.
	/// </summary>
	private void SetSelect(int num)
	{
		if (selectBoxNum == num)
		{
            return;
		}

		if (selectBoxNum != -1)
		{
			words[selectBoxNum].SetActive(false);
			setBtn[selectBoxNum].isEnabled = true;
		}

		selectBoxNum = num;
		selectID[num] = -1;

		okBtn.isEnabled = false;

		wordLabels[num].text = defaultWord[selectBoxNum];
		wordLabels[num].alpha = 0.25f;
		words[num].SetActive(true);
		setBtn[num].isEnabled = false;
	}

	/// <summary>
	/// Expects a slot opened by SetSelect, because selectBoxNum is used directly as an array index.
	/// </summary>
	public void SetWord(int id, string text)
	{
		selectID[selectBoxNum] = id;

		wordLabels[selectBoxNum].text = text;
        wordLabels[selectBoxNum].alpha = 1f;

		words[selectBoxNum].SetActive( false );
		setBtn[selectBoxNum].isEnabled = true;


        // Only in the normal mode, and only when filling the first slot, second and third Words
        // are resized. A word grows to 1.25 if it is the correct partner or its num equals one of
        // two random decoys; all others shrink to 0.75. For example, id 15 looks up freeWords1[2]
        // and freeWords2[2].
        if (selectBoxNum == 0 && !compFlag)
        {
			int rand1 = UnityEngine.Random.Range(0, 6);
			int rand2 = UnityEngine.Random.Range(0, 7);

            foreach (Word item in second)
            {
				item.size = (item.id == freeWords1 [id - 13] || item.num == rand1 || item.num == rand2 ? 1.25f : 0.75f);
            }

			foreach (Word item in third)
			{
				item.size = (item.id == freeWords2 [id - 13] || item.num == rand1 || item.num == rand2 ? 1.25f : 0.75f);
			}
        }

        if (selectID[0] >= 0 && selectID[1] >= 0 && selectID[2] >= 0)
        {
            okBtn.isEnabled = true;
        }
        // Back to -1, so the next SetSelect has no panel to close.
        selectBoxNum = -1;
    }

	public void OnOk()
	{
		// Assigns the array reference, so the later resets of selectID in OnCreateConfirm are also
		// seen through GameManager.
		GameManager.Instance.selectWordID = selectID;

		GameManager.Instance.sWords[0] = wordLabels[0].text;
		GameManager.Instance.sWords[1] = wordLabels[1].text;
		GameManager.Instance.sWords[2] = wordLabels[2].text;

		GameManager.Instance.dialogManager.ShowCreateConfirm();
	}

	public void OnCreateConfirm()
	{
		// The currency check gates both modes; on failure the buy-failed dialog is shown instead.
		if (GameManager.Instance.confirmCurrencyFreeCreate())
		{
            if (compFlag)
            {
                // All three ids equal means success: that id becomes the item, 50 is deducted and
                // the UI is reset for another try.
                if (selectID[0] == selectID[1] && selectID[0] == selectID[2])
                {
                    GameManager.Instance.selectItem = selectID[0];
                    GameManager.Instance.addCurrencyFree(-50);
                    GameManager.Instance.addSelectConsumeItem();
                    GameManager.Instance.dialogManager.ShowCreateItem();

                    selectBoxNum = -1;
                    selectID[0] = -1;
                    selectID[1] = -1;
                    selectID[2] = -1;

                    words[0].SetActive(false);
                    words[1].SetActive(false);
                    words[2].SetActive(false);

                    wordLabels[0].alpha = 0.25f;
                    wordLabels[1].alpha = 0.25f;
                    wordLabels[2].alpha = 0.25f;

                    okBtn.isEnabled = false;

                    setBtn[0].isEnabled = true;
                    setBtn[1].isEnabled = true;
                    setBtn[2].isEnabled = true;

                    wordLabels[0].text = defaultWord[0];
                    wordLabels[1].text = defaultWord[1];
                    wordLabels[2].text = defaultWord[2];
                }
                else {
                    GameManager.Instance.FailedCreateCharacter();
                }
            }
            else {
                // The first word id minus 13 picks the pair, e.g. id 14 gives step 1, which needs
                // freeWords1[1] and freeWords2[1].
                int step = selectID[0] - 13;

                if (freeWords1[step] == selectID[1] && freeWords2[step] == selectID[2])
                {
                    this.HideFixWord(step);
                    GameManager.Instance.CreateCharacter(step);
                }
                else
                {
                    GameManager.Instance.FailedCreateCharacter();
                }
            }
		}
		else {
			GameManager.Instance.dialogManager.ShowBuyFailed();
		}
	}


	/// <summary>
	/// Hides the first panel's entry for the given step so that word can't be picked again.
	/// </summary>
	public void HideFixWord(int num)
	{
		words[0].transform.GetChild( num ).gameObject.SetActive(false);
	}

}
