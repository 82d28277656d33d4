/*
 * Drives a character detail screen: it animates an affection gauge with a digit readout, unlocks
 * stories as the gauge passes thresholds, and plays gift reactions, stroking and random talk
 * balloons. ShowUpdate picks normal mode, which tweens the gauge through StartLPUPdate, or a
 * separate mode for character ID 10, whose own gauge and rank are driven by StartELPUPdate,
 * eUpdateComplete and ChangeEveRank. Three flags coordinate input: giftFlag is false while the
 * gauge tween runs, notTapFlag is true while a balloon animates, and strokeFlag is true during a
 * stroke drag. The change button, and outside the tutorial the item button, respond only when all
 * three allow it. OnDisable kills the tagged gauge tween and resets the readout, so the next
 * ShowUpdate starts from an empty gauge.
 */
using DG.Tweening;
using UnityEngine;

public class DetailManager : ScreenManager
{
    /// <summary>
    /// Last affection value read from GameManager as a fraction, where 1 is full; UpdateNum unlocks
    /// stories only while this is above zero.
    /// </summary>
    [SerializeField]
    private float tempLP;

    /// <summary>
    /// Gauge fraction at which the next story unlocks, set by getNextP; 2 means no threshold is
    /// left, since it lies above a full gauge.
    /// </summary>
    [SerializeField]
    private float nextP;

    /// <summary>
    /// Unlock thresholds per stage; getNextP indexes stage 0 by the unlock count, stage 1 by the
    /// count minus 2, and stage 2 by the count minus 5.
    /// </summary>
    [SerializeField]
    private float[] anLockPercent1;

    [SerializeField]
    private float[] anLockPercent2;

    [SerializeField]
    private float[] anLockPercent3;

    [SerializeField]
    private int tempID;

    [SerializeField]
    private int tempStage;

    /// <summary>
    /// Rank last shown on the ID 10 gauge; ChangeEveRank treats -1 as not yet initialised, and
    /// eUpdateComplete stops ranking up once this is 3.
    /// </summary>
    [SerializeField]
    private int tempRank;

    [SerializeField]
    private int faceNum;

    [SerializeField]
    private int bodyNum;

    [SerializeField]
    private int voiceNum;

    /// <summary>
    /// Stroke pulses left before a talk balloon; OnDrag counts it down and resets it to 5, and
    /// ShowUpdate also resets it to 5.
    /// </summary>
    [SerializeField]
    private int strokeCount;

    /// <summary>
    /// Set once the gauge has been seen full, so the max dialog and the per-frame UpdateComplete
    /// calls in OnDrag happen only until then.
    /// </summary>
    [SerializeField]
    private bool maxFlag;

    /// <summary>
    /// True while a gift or talk balloon is animating; it blocks closing the balloon, the item and
    /// change buttons, and new stroke talks.
    /// </summary>
    [SerializeField]
    private bool notTapFlag;

    /// <summary>
    /// False while the gauge tween runs; UpdateComplete sets it back, and OnDisable sets it too
    /// because the killed tween never completes.
    /// </summary>
    [SerializeField]
    private bool giftFlag;

    /// <summary>
    /// Five digit sprites filled from the F5 string of the gauge value, skipping the separator.
    /// </summary>
    [SerializeField]
    private UISprite[] percentNums;

    [SerializeField]
    private UISprite[] ePercentNums;

    [SerializeField]
    private string balloonText;

    [SerializeField]
    private UILabel balloonLabel;

    [SerializeField]
    private UILabel profileLabel;

    [SerializeField]
    private GameObject rankFrame;

    [SerializeField]
    private GameObject complete;

    [SerializeField]
    private GameObject closeBtn;

    [SerializeField]
    private UIButton changeBtn;

    [SerializeField]
    private UIButton itemBtn;

    [SerializeField]
    private UIButton rankMark;

    [SerializeField]
    private UISprite LVGauge;

    [SerializeField]
    private UISprite eLVGauge;

    [SerializeField]
    private UISprite mark;

    [SerializeField]
    private UISprite charaBalloon;

    [SerializeField]
    private GameObject[] Lines;

    [SerializeField]
    private GameObject normalUI;

    [SerializeField]
    private GameObject scaleUI;

    [SerializeField]
    private GameObject animeBtns;

    [SerializeField]
    private GameObject DetailButtons;

    [SerializeField]
    private GameObject LoveUP;

    [SerializeField]
    private GameObject Profile;

    [SerializeField]
    private GameObject EveFrame;

    [SerializeField]
    private Food[] foods;

    [SerializeField]
    private TapTalk[] talks;

    [SerializeField]
    private BoxCollider tapBox;

    [SerializeField]
    private bool strokeFlag;

    [SerializeField]
    private Camera mainCamera;

    [SerializeField]
    private Transform finger;

    /// <summary>
    /// Seconds of continuous stroking per pulse; strokeTime accumulates frame time toward it.
    /// </summary>
    [SerializeField]
    private float upTime;

    [SerializeField]
    private float strokeTime;

    /// <summary>
    /// Per-character profile texts for each stage, used as format strings with the character name
    /// as argument 0.
    /// </summary>
    [SerializeField]
    [Multiline]
    private string[] profiles1;

    [SerializeField]
    [Multiline]
    private string[] profiles2;

    [SerializeField]
    [Multiline]
    private string[] profiles3;

    [SerializeField]
    private ParticleSystem rankPartcle;

    [SerializeField]
    private ParticleSystem lpupPartcle;

    private void Start()
    {
        ChangeEveRank();
    }

    private void OnDisable()
    {
        if (strokeFlag)
        {
            OnDragEnd();
        }
        giftFlag = true;
        complete.SetActive(false);
        DOTween.Kill("LPUP", complete: false);
        tempLP = 0f;
        LVGauge.fillAmount = 0f;
        // Hides the line for the stage that was shown; ShowUpdate hides it again before reading
        // the new stage.
        Lines[tempStage].SetActive(false);
        LoveUP.SetActive(true);
        Profile.SetActive(false);
        EveFrame.SetActive(false);
        percentNums[0].spriteName = "num_0";
        percentNums[1].spriteName = "num_0";
        percentNums[2].spriteName = "num_0";
        percentNums[3].spriteName = "num_0";
        percentNums[4].spriteName = "num_0";
    }

    public void ShowUpdate(bool clear)
    {
        // This runs before tempStage is updated, so it hides the previous stage's line.
        Lines[tempStage].SetActive(false);
        strokeCount = 5;
        tempID = GameManager.Instance.selectCharaID;
        tempStage = GameManager.Instance.tempStage;
        // A cleared update shows the rank frame and normal mode, but does not turn on a stage line
        // or advance the tutorial.
        if (clear)
        {
            rankFrame.SetActive(true);
            NormalMode();
        }
        else
        {
            if (GameManager.Instance.TutorialFlag)
            {
                if (tempStage == 0)
                {
                    GameManager.Instance.tutorialManager.continueTutorial();
                }
                else
                {
                    GameManager.Instance.tutorialManager.evoEnd();
                }
            }
            if (tempID == 10)
            {
                Debug.Log("EVE");
                EveMode();
            }
            else
            {
                Debug.Log("OTHER CHARACTERS");
                Lines[tempStage].SetActive(true);
                NormalMode();
            }
        }
    }

    private void NormalMode()
    {
        tapBox.enabled = true;
        EveFrame.SetActive(false);
        LoveUP.SetActive(true);
        Profile.SetActive(false);
        DetailButtons.SetActive(true);
        // nextP depends on tempStage and tempID, so ShowUpdate must set both first.
        nextP = getNextP();
        tempLP = GameManager.Instance.getSelectCharaLPPercent();
        // A character already full starts as max, so reopening the screen does not show the max
        // dialog again.
        maxFlag = (tempLP >= 1f);
        if (tempID != 10)
        {
            // Character ID 10 never gets the change button, and others get it only after stage 0.
            changeBtn.isEnabled = (GameManager.Instance.getSelectCharaStage() != 0);
        }
        else
        {
            changeBtn.isEnabled = false;
        }
        StartLPUPdate();
    }

    private void EveMode()
    {
        tapBox.enabled = false;
        EveFrame.SetActive(true);
        LoveUP.SetActive(false);
        Profile.SetActive(false);
        DetailButtons.SetActive(false);
    }

    public void StartLPUPdate()
    {
        Debug.Log("StartLPUPdate");
        giftFlag = false;
        tempLP = GameManager.Instance.getSelectCharaLPPercent();
        // Keeps the complete marker only if it was already visible and the value is still full.
        complete.SetActive(complete.activeSelf && tempLP >= 1f);
        // Tweens from the current fill to the stored value over one second, updating the digits
        // each frame; the LPUP id lets OnDisable kill it without firing UpdateComplete.
        DOTween.To(() => LVGauge.fillAmount, delegate(float p)
        {
            LVGauge.fillAmount = p;
        }, GameManager.Instance.getSelectCharaLPPercent(), 1f).OnUpdate(UpdateParam).OnComplete(UpdateComplete).SetId("LPUP");
    }

    public void StartELPUPdate()
    {
        Debug.Log("StartELPUPdate");
        // Adds points before reading them, so the tween runs toward the new value; this tween has
        // no id, so OnDisable does not stop it.
        GameManager.Instance.addEP();
        DOTween.To(() => eLVGauge.fillAmount, delegate(float p)
        {
            eLVGauge.fillAmount = p;
        }, GameManager.Instance.getEP(), 1f).OnUpdate(eUpdateParam).OnComplete(eUpdateComplete);
    }

    /// <summary>
    /// Returns the gauge fraction for the next story unlock, or 2 when none applies.
    /// </summary>
    private float getNextP()
    {
        int num = GameManager.Instance.anLockStoryArray[tempID];
        Debug.Log("getNextP anLock : " + num);
        if (tempID != 10)
        {
            switch (tempStage)
            {
                case 0:
                    // For example, at stage 1 with an unlock count of 3, the threshold is
                    // anLockPercent2[1].
                    if (anLockPercent1.Length > num)
                    {
                        return anLockPercent1[num];
                    }
                    return 2f;
                case 1:
                    if (anLockPercent2.Length > num - 2)
                    {
                        return anLockPercent2[num - 2];
                    }
                    return 2f;
                case 2:
                    if (anLockPercent3.Length > num - 5)
                    {
                        return anLockPercent3[num - 5];
                    }
                    return 2f;
            }
        }
        else
        {
            // Character ID 10 has no threshold at stage 0; at later stages it unlocks at a full
            // gauge until the read count reaches 105.
            if (tempStage == 0)
            {
                return 2f;
            }
            if (GameManager.Instance.alreadyReadCount >= 105f)
            {
                return 2f;
            }
            return 1f;
        }
        // Reached only for a non-ID 10 character at a stage other than 0 to 2, giving a threshold
        // of 0 that any positive value meets.
        return 0f;
    }

    private void UpdateParam()
    {
        UpdateNum(LVGauge.fillAmount);
    }

    private void eUpdateParam()
    {
        eUpdateNum(eLVGauge.fillAmount.ToString("F3"));
    }

    public void UpdateNum(float lp)
    {
        // For lp 0.42317 the text is "0.42317", so the sprites become num_0, num_4, num_2, num_3
        // and num_1.
        string text = lp.ToString("F5");
        percentNums[0].spriteName = "num_" + text[0];
        percentNums[1].spriteName = "num_" + text[2];
        percentNums[2].spriteName = "num_" + text[3];
        percentNums[3].spriteName = "num_" + text[4];
        percentNums[4].spriteName = "num_" + text[5];
        // Only one unlock happens per call; nextP is re-read afterward, so a later frame can
        // unlock the next threshold.
        if (tempLP > 0f && nextP <= lp)
        {
            GameManager.Instance.addStoryAnLock(tempID);
            nextP = getNextP();
        }
    }

    /// <summary>
    /// Uses characters 0, 2 and 3 of an F3 string, so "0.375" shows 0, 3 and 7, and the last digit
    /// is dropped.
    /// </summary>
    public void eUpdateNum(string num)
    {
        ePercentNums[0].spriteName = "num_" + num[0];
        ePercentNums[1].spriteName = "num_" + num[2];
        ePercentNums[2].spriteName = "num_" + num[3];
    }

    private void UpdateComplete()
    {
        // Only an exactly full gauge counts as complete, and OnDrag calls this every frame until
        // maxFlag is set.
        if (LVGauge.fillAmount == 1f)
        {
            complete.SetActive(true);
            if (!maxFlag)
            {
                maxFlag = true;
                // The last stage, ID 10 at stage 1, and the tutorial all mark max silently,
                // without the dialog.
                if (tempStage == 2 || (tempID == 10 && tempStage == 1) || GameManager.Instance.TutorialFlag)
                {
                    giftFlag = true;
                    return;
                }
                GameManager.Instance.dialogManager.ShowLPMax();
            }
        }
        giftFlag = true;
    }

    private void eUpdateComplete()
    {
        float ep = GameManager.Instance.getEP();
        // On a full gauge below rank 3, the rank goes up and the gauge jumps without a tween to
        // the points GameManager reports after the rank-up.
        if (ep >= 1f && tempRank != 3)
        {
            GameManager.Instance.addEveRank();
            ChangeEveRank();
            eLVGauge.fillAmount = GameManager.Instance.getEP();
            eUpdateNum(eLVGauge.fillAmount.ToString("F3"));
        }
    }

    /// <summary>
    /// Syncs the rank mark and the ID 10 gauge with GameManager; it runs from Start and after every
    /// rank-up.
    /// </summary>
    private void ChangeEveRank()
    {
        int eveRank = GameManager.Instance.getEveRank();
        if (tempRank == -1)
        {
            tempRank = 0;
            eLVGauge.fillAmount = GameManager.Instance.getEP();
            eUpdateNum(eLVGauge.fillAmount.ToString("F3"));
        }
        // Rank 0 never shows a mark, and an unchanged rank does not emit particles again.
        if (eveRank != 0 && tempRank != eveRank)
        {
            rankPartcle.Emit(10);
            tempRank = eveRank;
            rankMark.isEnabled = true;
            rankMark.normalSprite = "skill_0" + eveRank;
        }
    }

    /// <summary>
    /// Gift reaction: the balloon fades in over 0.5 s, then the voice and animation play, the text
    /// types out over 0.8 s, and finally particles appear. Here like selects 0, 1 or 2 for good,
    /// normal or bad; any other value gives no particles.
    /// </summary>
    public void OnGiftItem(int like, int num)
    {
        // This blocks OnEndGiftItem until the text has finished, so the balloon cannot close
        // halfway through.
        notTapFlag = true;
        closeBtn.SetActive(true);
        // Starts just above zero and fades to 1.
        charaBalloon.alpha = 0.01f;
        charaBalloon.gameObject.SetActive(true);
        balloonLabel.text = string.Empty;
        // foods[tempID] holds parallel text, voice, face and body arrays, all indexed by num.
        string giftText = string.Format(foods[tempID].text[num], GameManager.Instance.charaName);
        DOTween.To(() => charaBalloon.alpha, delegate(float p)
        {
            charaBalloon.alpha = p;
        }, 1f, 0.5f).OnComplete(delegate
        {
            GameManager.Instance.OnVoice(foods[tempID].voice[num]);
            GameManager.Instance.OnAnimation(foods[tempID].face[num], foods[tempID].body[num]);
            // A string tween from empty to the full text gives a typewriter effect.
            DOTween.To(() => string.Empty, delegate(string txt)
            {
                balloonLabel.text = txt;
            }, giftText, 0.8f).SetEase(Ease.Linear).OnComplete(delegate
            {
                notTapFlag = false;
                switch (like)
                {
                    case 0:
                        GameManager.Instance.GoodItemPartcle.Emit(3);
                        GameManager.Instance.LPUPPartcle1.Emit(12);
                        GameManager.Instance.LPUPPartcle2.Emit(8);
                        break;
                    case 1:
                        GameManager.Instance.LPUPPartcle1.Emit(10);
                        GameManager.Instance.LPUPPartcle2.Emit(6);
                        break;
                    case 2:
                        GameManager.Instance.BadItemPartcle.Emit(3);
                        GameManager.Instance.LPUPPartcle1.Emit(5);
                        GameManager.Instance.LPUPPartcle2.Emit(3);
                        break;
                }
            });
        });
    }

    /// <summary>
    /// Closing the gift balloon restarts the gauge tween, so the gain from the gift is shown
    /// animating.
    /// </summary>
    public void OnEndGiftItem()
    {
        if (!notTapFlag)
        {
            charaBalloon.gameObject.SetActive(false);
            closeBtn.SetActive(false);
            StartLPUPdate();
        }
    }

    public void OnChange()
    {
        if (giftFlag && !notTapFlag && !strokeFlag)
        {
            GameManager.Instance.dialogManager.ShowUpdateChange();
        }
    }

    /// <summary>
    /// Animation buttons appear in the enlarged view only after stage 0, and never for character ID
    /// 10.
    /// </summary>
    public void OnScaleUPChange()
    {
        tapBox.enabled = false;
        if (tempStage == 0 || tempID == 10)
        {
            animeBtns.SetActive(false);
        }
        else
        {
            animeBtns.SetActive(true);
        }
        scaleUI.SetActive(true);
        normalUI.SetActive(false);
        GameManager.Instance.OnCharaScaleUP();
    }

    public void OnScaleDownChange()
    {
        tapBox.enabled = true;
        scaleUI.SetActive(false);
        normalUI.SetActive(true);
        GameManager.Instance.OnCharaScaleDown();
    }

    public void OnItem()
    {
        // The tutorial opens the item dialog even while a tween, balloon or stroke is in progress.
        if (GameManager.Instance.TutorialFlag || (giftFlag && !notTapFlag && !strokeFlag))
        {
            GameManager.Instance.dialogManager.ShowSelectItem();
        }
    }

    public void OnProfile()
    {
        LoveUP.SetActive(false);
        Profile.SetActive(true);
        switch (tempStage)
        {
            case 0:
                profileLabel.text = string.Format(profiles1[tempID], GameManager.Instance.charaName);
                break;
            case 1:
                profileLabel.text = string.Format(profiles2[tempID], GameManager.Instance.charaName);
                break;
            case 2:
                profileLabel.text = string.Format(profiles3[tempID], GameManager.Instance.charaName);
                break;
        }
        // Fits the label's collider to the new text.
        profileLabel.autoResizeBoxCollider = true;
        profileLabel.ResizeCollider();
    }

    public void OnLPUP()
    {
        LoveUP.SetActive(true);
        Profile.SetActive(false);
    }

    private void OnDragStart()
    {
        // Stroking starts only while stroke points remain.
        if (GameManager.Instance.strokePoint > 0f)
        {
            Debug.Log("OnDragStart");
            strokeFlag = true;
            finger.gameObject.SetActive(true);
        }
    }

    private void OnDrag()
    {
        if (!strokeFlag)
        {
            return;
        }
        // Mouse button 0 must be held each frame; the finger marker follows the pointer in world
        // space through mainCamera.
        if (Input.GetMouseButton(0))
        {
            finger.position = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            float deltaTime = Time.deltaTime;
            strokeTime += deltaTime;
            // useStroke spends this frame's time and returns the new affection value, which drives
            // the digits and the gauge directly, with no tween.
            float lpPoint = GameManager.Instance.useStroke(deltaTime);
            UpdateNum(lpPoint);
            LVGauge.fillAmount = lpPoint;
            if (!maxFlag)
            {
                UpdateComplete();
            }
            // Running out of points ends the stroke and saves it; during the tutorial it also
            // advances the tutorial step.
            if (GameManager.Instance.strokePoint <= 0f)
            {
                if (GameManager.Instance.TutorialFlag)
                {
                    GameManager.Instance.tutorialManager.strokeEnd();
                }
                OnDragEnd();
            }
            else
            {
                // Once per upTime seconds a pulse plays sound and particles and refreshes tempLP.
                // With an upTime of 0.5, the fifth pulse at 2.5 s triggers a talk.
                if (strokeTime >= upTime)
                {
                    strokeTime = 0f;
                    GameManager.Instance.LPUPSE();
                    GameManager.Instance.LPUPPartcle1.Emit(8);
                    GameManager.Instance.LPUPPartcle2.Emit(6);
                    lpupPartcle.Emit(10);
                    tempLP = GameManager.Instance.getSelectCharaLPPercent();
                    strokeCount--;
                    if (strokeCount == 0)
                    {
                        strokeCount = 5;
                        // The counter is reset even when a balloon is already showing, so that
                        // pulse's talk is skipped rather than delayed.
                        if (notTapFlag)
                        {
                            return;
                        }
                        OnStrokeTalk();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The strokeFlag guard makes repeated calls harmless, so the value is saved only once per
    /// stroke.
    /// </summary>
    private void OnDragEnd()
    {
        if (strokeFlag)
        {
            Debug.Log("OnDragEnd");
            strokeTime = 0f;
            strokeFlag = false;
            finger.gameObject.SetActive(false);
            GameManager.Instance.saveCharacterLP();
        }
    }

    /// <summary>
    /// Picks a random line for the current stage; stage 0 always uses face, body and voice 0.
    /// </summary>
    private void OnStrokeTalk()
    {
        notTapFlag = true;
        switch (tempStage)
        {
            case 0:
                balloonText = string.Format(talks[tempID].talkStage1[UnityEngine.Random.Range(0, talks[tempID].talkStage1.Length)], GameManager.Instance.charaName);
                faceNum = 0;
                bodyNum = 0;
                voiceNum = 0;
                break;
            case 1:
                {
                    // The index chosen from talkStage2 is also used for face2, body2 and voice2,
                    // so those arrays must be at least as long.
                    int num = UnityEngine.Random.Range(0, talks[tempID].talkStage2.Length);
                    balloonText = string.Format(talks[tempID].talkStage2[num], GameManager.Instance.charaName);
                    faceNum = talks[tempID].face2[num];
                    bodyNum = talks[tempID].body2[num];
                    voiceNum = talks[tempID].voice2[num];
                    break;
                }
            case 2:
                {
                    int num = UnityEngine.Random.Range(0, talks[tempID].talkStage3.Length);
                    balloonText = string.Format(talks[tempID].talkStage3[num], GameManager.Instance.charaName);
                    faceNum = talks[tempID].face3[num];
                    bodyNum = talks[tempID].body3[num];
                    voiceNum = talks[tempID].voice3[num];
                    break;
                }
        }
        balloonLabel.text = string.Empty;
        charaBalloon.alpha = 0.01f;
        charaBalloon.gameObject.SetActive(true);
        GameManager.Instance.OnVoice(voiceNum);
        GameManager.Instance.OnAnimation(faceNum, bodyNum);
        // Same fade and typewriter sequence as a gift, but the balloon then closes by itself.
        DOTween.To(() => charaBalloon.alpha, delegate(float p)
        {
            charaBalloon.alpha = p;
        }, 1f, 0.5f).OnComplete(delegate
        {
            DOTween.To(() => string.Empty, delegate(string txt)
            {
                balloonLabel.text = txt;
            }, balloonText, 0.8f).SetEase(Ease.Linear).OnComplete(delegate
            {
                // HideBalloon is called by name, so renaming it would stop the balloon from
                // closing and leave notTapFlag set.
                Invoke("HideBalloon", 1f);
            });
        });
    }

    /// <summary>
    /// Clearing notTapFlag here lets the buttons and the next stroke talk work again.
    /// </summary>
    private void HideBalloon()
    {
        notTapFlag = false;
        charaBalloon.gameObject.SetActive(false);
    }
}
