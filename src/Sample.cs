/*
 * Drives a motion preview panel. Awake fills label tables for six rows in each of two table sets.
 * OnEnable chooses a table set and row from GameManager's tempStage and tempID, labels and enables
 * the face and body buttons, and selects index 0 of each. The button handlers store the chosen
 * indices, Play fires animator triggers built from them, and the speed buttons change
 * Time.timeScale within 0.5 to 2.0. Unity calls Awake before OnEnable on the same component, so
 * the tables exist before OnEnable reads them, and OnDisable sets the time scale back to 1.0.
 */
using UnityEngine;
using DG.Tweening;

public class Sample : MonoBehaviour {

    /// <summary>
    /// Mirrors Time.timeScale: OnEnable reads it from the current scale, and SpeedUP and SpeedDown
    /// keep it within 0.5 to 2.0.
    /// </summary>
    [SerializeField]
    private float speed;                // 速さ

    /// <summary>
    /// Appended to "Body" to build the animator trigger in Play; it also indexes bodyBLB.
    /// </summary>
    [SerializeField]
    private int bodyNum;                // 初期番目

    /// <summary>
    /// Appended to "Face" to build the animator trigger in Play; it also indexes faceBLB.
    /// </summary>
    [SerializeField]
    private int faceNum;                // 顔番目

    /// <summary>
    /// Copied from GameManager.tempID on enable and used as the row index 0 to 5 into the chosen
    /// tables. Any other value throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField]
    private int id;                     // idを見る

    /// <summary>
    /// Copied from GameManager.tempStage. A value of 1 selects the tables ending in 2, and any
    /// other value selects those ending in 3.
    /// </summary>
    [SerializeField]
    private int stage;                  // ステージを見る

    [SerializeField]
    private UILabel bodyLB;             // 潜在意識名

    [SerializeField]
    private UILabel faceLB;             // 表情名
    
    [SerializeField]
    private UILabel speedLB;            // スピードラベル

    /// <summary>
    /// OnEnable indexes faceBLB with the same loop index, so faceBLB needs at least as many entries
    /// as faceBtns.
    /// </summary>
    [SerializeField]
    private UIButton[] faceBtns;        // 顔ボタン達

    /// <summary>
    /// In the same way, bodyBLB needs at least as many entries as bodyBtns.
    /// </summary>
    [SerializeField]
    private UIButton[] bodyBtns;        // 体ボタン達

    [SerializeField]
    private UILabel[] faceBLB;          // 顔ボタンのラベル

    [SerializeField]
    private UILabel[] bodyBLB;          // 体ボタンのラベル

    // 2行動に使うモーション
    private const string SC_stand1 = "待机";
    /// <summary>
    /// The constants in this section are used only as button label text in the tables that Awake
    /// builds. Some names share a value.
    /// </summary>
    private const string SC_question1 = "疑问";
    private const string SC_react2_1 = "害羞";
    private const string SC_smile1 = "笑脸";
    private const string SC_surprise1 = "惊讶";
    private const string SC_think1 = "思考 ";
    private const string SC_understand = "原来如此";
    private const string SC_incomplete = "惊呆 ";
    private const string SC_join1 = "搭话   ";
    private const string SC_chimein1 = "帮腔";
    
    private const string SC_dpress1 = "消沉  ";
    private const string SC_ohno = "好哎  ";
    private const string SC_sneer1 = "微笑 ";

    private const string SC_sleep1 = "发呆 ";

    private const string SC_cry1 = "呜呜呜";

    private const string SC_shock2 = "震惊（困扰）";
    
    private const string SC_gentle1 = "姿势1 ";
    private const string SC_serious1 = "姿势2 ";
    private const string SC_relax1 = "姿势3 ";
    private const string SC_amazing1 = "惊讶";
    // 3行動に使うモーション
    private const string SC_stand2 = "胃痛";
    private const string SC_smile2 = "笑脸";
    private const string SC_sneer2 = "苦笑";
    private const string SC_gentle2 = "姿势1 ";
    private const string SC_serious2 = "姿势2 ";
    private const string SC_enthusiastic = "讲述";


    private const string SC_react2_2 = "害羞";
    private const string SC_react3_2 = "扭扭捏捏";
    private const string SC_apologize = "很抱歉  ";

    private const string SC_worry = "担心";
    private const string SC_relief = "安心";

    private const string SC_thought_b = "姿势3 ";

    private const string SC_react3_1 = "轻轻笑";
    private const string SC_fascinate = "沉醉 ";

    private const string SC_grateful = "喜悦";

    private const string SC_hate = "厌恶";

    private const string SC_Rage2 = "发怒 ";

    // 2、3行動に使うボタン、モーションの名前と順番.
    [SerializeField]
    private string[][] fMotionNames2 = new string[6][];
    /// <summary>
    /// Body label rows for stage 1. A row here pairs with the face row at the same index in
    /// fMotionNames2.
    /// </summary>
    private string[][] bMotionNames2 = new string[6][];
    /// <summary>
    /// These two tables are used when stage is not 1.
    /// </summary>
    private string[][] fMotionNames3 = new string[6][];
    private string[][] bMotionNames3 = new string[6][];

    private void Awake() {
        // Face rows hold 5 to 8 entries, so OnEnable disables any face button beyond the row's
        // length.
        fMotionNames2[0] = new string[7] {
                    //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_react2_1,SC_smile1,SC_surprise1,
                //	 6		  7
                SC_think1, SC_sleep1
        };
        bMotionNames2[0] = new string[4] {
                    //	 1	    2		 3		 4		
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };

        fMotionNames2[1] = new string[6] {
                    //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_understand,SC_smile1,SC_surprise1,
                //	 6
                SC_chimein1
        };

        bMotionNames2[1] = new string[4] {
                    //	 1	    2		 3		 4
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };


        fMotionNames2[2] = new string[6] {
                    //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_ohno,SC_smile1,SC_surprise1,
                //	 6
                SC_cry1
        };
        bMotionNames2[2] = new string[4] {
                    //	 1	    2		 3		 4
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };


        fMotionNames2[3] = new string[6] {
                   //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_incomplete,SC_smile1,SC_surprise1,
                //	 6
                SC_join1
        };
        bMotionNames2[3] = new string[4] {
                    //	 1	    2		 3		 4
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };

        fMotionNames2[4] = new string[6] {
                    //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_dpress1,SC_smile1,SC_surprise1,
                //	 6
                SC_think1
        };
        bMotionNames2[4] = new string[4] {
                    //	 1	    2		 3		 4
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };

        fMotionNames2[5] = new string[5] {
                    //	 1		  2			 3			  4			5
                    SC_stand1,SC_question1,SC_sneer1,SC_smile1,SC_shock2
        };
        bMotionNames2[5] = new string[4] {
                    //	 1	    2		 3		 4
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };


        fMotionNames3[0] = new string[8] {
            //	 1		  2			 3			  4			
            SC_stand1,SC_question1,SC_stand2, SC_smile2, 
            //	 5		  6		 7			 8            
            SC_apologize, SC_worry, SC_relief, SC_react2_1
        };
        // This row is the only body row with three entries, so when there are four or more body
        // buttons, the fourth is disabled for this row.
        bMotionNames3[0] = new string[3] {
            //	 1	    2		 3
            SC_gentle2,SC_serious2,SC_thought_b
        };

        fMotionNames3[1] = new string[7] {
            //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_smile2, SC_sneer2, SC_surprise1,
                //	 6		  7
                SC_fascinate, SC_hate 
        };

        bMotionNames3[1] = new string[4] {
            //	 1	    2		 3		 4
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };


        fMotionNames3[2] = new string[6] {
                //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_react2_1,SC_smile1,SC_surprise1,
                //	 6		   
                SC_react3_1
        };
        bMotionNames3[2] = new string[4] {
            //	 1	    2		 3		 4	
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };


        fMotionNames3[3] = new string[6] {
                //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_react2_2,SC_smile1,SC_surprise1,
                //	 6		   
                SC_react3_2
        };
        bMotionNames3[3] = new string[4] {
            //	 1	    2		 3		 4	
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };

        fMotionNames3[4] = new string[7] {
                //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_Rage2, SC_smile1 ,SC_surprise1,
                //	 6		  7
                SC_sneer1, SC_react2_1
        };
        bMotionNames3[4] = new string[4] {
            //	 1	    2		 3		 4	
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };

        fMotionNames3[5] = new string[6] {
                //	 1		  2			 3			  4			5
                SC_stand1,SC_question1,SC_smile1, SC_surprise1, SC_enthusiastic,
                //	 6		  
                SC_grateful
        };
        bMotionNames3[5] = new string[4] {
            //	 1	    2		 3		 4	
                SC_gentle1,SC_serious1,SC_relax1,SC_amazing1
        };
    }
	

	/// <summary>
	/// Puts game speed back to normal so a speed set in the preview does not carry over once the
	/// panel is disabled.
	/// </summary>
	void OnDisable() {
		Time.timeScale = 1.0f;
	}

    void OnEnable() {
        // Reading the current scale keeps the label and later steps consistent with whatever speed
        // is already in effect.
        speed = Time.timeScale;
        speedLB.text = speed.ToString("f1");
        id = GameManager.Instance.tempID;
        stage = GameManager.Instance.tempStage;
        faceNum = 0;
        bodyNum = 0;
        // Example: stage 1 with id 5 gives fMotionNames2[5], which has five face entries.
        string[] faceName = (stage == 1) ? fMotionNames2[id] : fMotionNames3[id];
        string[] bodyName = (stage == 1) ? bMotionNames2[id] : bMotionNames3[id];
        for(int i = 0;i < faceBtns.Length;i ++) {
            // Buttons beyond the row length show the placeholder text and are disabled. For
            // example, with eight face buttons and a five-entry row, buttons 5 to 7 are disabled.
            if(i < faceName.Length) {
                faceBLB[i].text = faceName[i];
                faceBtns[i].isEnabled = true;
            }
            else {
                faceBLB[i].text = "无 ";
                faceBtns[i].isEnabled = false;
            }
        }
        for (int i = 0; i < bodyBtns.Length; i++) {
            if (i < bodyName.Length) {
                bodyBLB[i].text = bodyName[i];
                bodyBtns[i].isEnabled = true;
            }
            else {
                bodyBLB[i].text = "无 ";
                bodyBtns[i].isEnabled = false;
            }
        }
        // Index 0 is always filled, because every row has at least three entries.
        faceLB.text = faceBLB[faceNum].text;
        bodyLB.text = bodyBLB[bodyNum].text;
    }

    public void OnBody() {
        // The pressed button's GameObject name must be an integer such as "3", or int.Parse throws
        // FormatException. The value must also be a valid index into faceBLB.
        faceNum = int.Parse(UIButton.current.name);
        faceLB.text = faceBLB[faceNum].text;
    }

    public void OnFace() {
        // The same rule applies here: the button name is parsed as an index into bodyBLB.
        bodyNum = int.Parse(UIButton.current.name);
        bodyLB.text = bodyBLB[bodyNum].text;
    }

    public void Play() {
        // Both triggers are set in the same call, e.g. faceNum 2 and bodyNum 0 set "Face2" and
        // "Body0".
        GameManager.Instance.selectCharaAnimator.SetTrigger("Face"+faceNum);
        GameManager.Instance.selectCharaAnimator.SetTrigger("Body"+bodyNum);
    }

    public void SpeedUP() {
        // Each press adds 0.1 and then clamps, e.g. 1.95 becomes 2.0 rather than 2.05. The "f1"
        // format hides small float rounding in the label.
        speed = Mathf.Clamp(speed + 0.1f, 0.5f, 2.0f);
        Time.timeScale = speed;
        speedLB.text = speed.ToString("f1");
    }

    public void SpeedDown() {
		// The same clamp applies here, e.g. 0.55 stops at 0.5 rather than 0.45.
		speed = Mathf.Clamp(speed - 0.1f, 0.5f, 2.0f);
        Time.timeScale = speed;
        speedLB.text = speed.ToString("f1");
    }

}
