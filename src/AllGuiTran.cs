/*
 * Gathers references to the NGUI interface objects (labels, sprites, sliders, toggles, menus and
 * buttons) into one component. In Awake it resolves components from the assigned Transforms, often
 * by fixed child index. It fills the label and menu lists, forces the speed slider to 0.2 and
 * publishes itself through the static BoxBase.allGT. Start then fills the colour-button list and
 * restores two slider values from PlayerPrefs. All list fills append to whatever the serialized
 * lists already hold.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllGuiTran : MonoBehaviour
{
	public Transform button_reStart;
	public UILabel L_super;
	public Transform[] AllColorButton = new Transform[0];//カラーボタン
	/// <summary>
	/// Filled in Start with one ColorButton per AllColorButton entry, in the same order.
	/// </summary>
	public List<ColorButton> AllCB=new List<ColorButton>();//カラーボタン
	public MapsClick[] AllMC = new MapsClick[0];//マップ名称フレーム
	public UIAtlas[] UI_atlas;
	public Transform[] LabelStepName;//ステップ説明ウィンドの各テキストラベル
	public Transform ActivationButtom;//活性化
	public Transform Checkbox;
	public Transform Checkbox_r;//流れボタンスライダー
	public Transform Slider;
	public Transform SliderSpeed;//スピードのスライダー
	public Transform Slider1;
	public Transform CubeName;
	public Transform[] Menus;
	public Transform SelectTran;
	public Transform Tran_Step;//ステップ何回目
	/// <summary>
	/// Filled in Awake from child 0 of each LabelStepName entry, so index i matches
	/// LabelStepName[i].
	/// </summary>
	public List<UILabel> NameList = new List<UILabel>();//ステップ説明ウィンドの各テキストラベルリスト
	/// <summary>
	/// Filled in Awake with one MenuControl per Menus entry, in the same order.
	/// </summary>
	public List<MenuControl> MenuList = new List<MenuControl>();
	public Transform Labels;
	public Transform LabelsParent;
	public Transform Hight;
	public Transform StartScreen;
	public Transform StartsLabel;//スタートボタンのラベル
	public Transform StartIcon;
	public Transform ReButton;
	public Transform AIButton;
	public Transform RePosButton;
	public Transform HintButton;
	public Transform DemoButton;
	public Transform Prompt;
	public Transform StartTran;//スタートボタン
	public Transform StopTran;//ストップボタン
	public Transform StepBackTran;//次に戻るボタン
	public Transform MenuBuyWindow;
	public Transform ButtonsTextures;//スタートボタンなどの後ろのボタンテクスチャー
	public Transform[] LocatorTextures;//上下左右四つボタンの部分のボタンテクスチャー 
	/// <summary>
	/// Filled in Awake from child 1 of each LabelStepName entry, so it stays index-aligned with
	/// NameList.
	/// </summary>
	public List<UILabel>  NameSign=new List<UILabel>();//ステップの記号部分
	public Transform StepLabels;
	public Transform alphaTexture;
	public Transform TranReStep;//ステップが何回目かの表示の親オブジェクト
	public UIPanel UL_stepPan;
	public Flash[] flash;//自作キューブ説明ウィンドの点滅

	public UILabel UL_Hight;//ステップ番号の表示
	public UILabel UL_CublName;
	public UILabel UL_Step;
	public UILabel UL_StartsLabel;//スタートボタンのラベル
	public UISprite US_StartScreen;
	public UISprite US_StartIcon;
	public MenuControl MC_menu2;
	public UILabel UL_ReButton;
	public UILabel UL_AIButton;
	public UILabel UL_Prompt;
	public UILabel UL_Start;
	public UILabel UL_Stop;
	public UILabel UL_Hint;
	public UILabel UL_demoText;
	public StepsPlay Sp;

	public UISlider Ui_Sd_speed; //スピードのスライダー
	public UISlider Ui_Sd;
	public UISlider Ui_Sd1;
	public UIToggle UI_Cb;
	public UIToggle UI_Cb_r;//流れるボタンスライダーの逆流れ 
	public UIToggle UI_cb_super;
	public Transform QuitButtom;
	public BoxesControl[] AllBC;
	public GameObject more;
	public UILabel UL_StepName;
	public UIToggle RotateLock;

	public RandWindowControl RWC;//シャフルデータ

	public RankingWindowControl RankWC;//ランキング

	public Transform Hwindow;//ヘルプウィンド
	public HelpRandWindowControl HRW;
	public HelpRankingWindowControl HRWC;
	public Transform BuyMWindow;
	public UILabel buyText;

	public UICamera GuimyCamera;

	public Transform[] ArrowButons;//矢印ボタン達
	public UILabel BuyMex;
	public UILabel Ex_reStart;

	void Awake ()
	{
		// GetComponentInChildren returns the first UILabel found under the hint button, so the
		// button needs exactly one label or its topmost one is used.
		UL_Hint = HintButton.GetComponentInChildren<UILabel> ();//ヒントボタンだけ別処理
		Ui_Sd = Slider.transform.GetComponent<UISlider> ();//スピードスライダーだけ別処理
		Ui_Sd_speed = SliderSpeed.transform.GetComponent<UISlider> ();
		// Set after the slider is fetched, so the serialized value is always replaced by 0.2 at
		// load.
		Ui_Sd_speed.value =0.2f;//Monsetで指定した通りにならないのでここで
		UI_Cb_r = Checkbox_r.transform.GetComponent<UIToggle> ();//流れるボタンスライダーの逆流れ
		Ui_Sd1 = Slider1.transform.GetComponent<UISlider> ();
		UI_Cb = Checkbox.transform.GetComponent<UIToggle> ();//流れるチェックボタン

		// Stores this component in a static field so code holding no reference can reach it, but
		// only after this Awake has run.
		BoxBase.allGT = transform.GetComponent<AllGuiTran> ();

		// GetChild(1) is the second child, so Hight and Tran_Step must each have at least two
		// children or this throws.
		UL_Hight = Hight.GetChild (1).GetComponent<UILabel> ();//ステップ番号の表示
		UL_Step = Tran_Step.GetChild (1).GetComponent<UILabel> ();//ステップ回数表示
		UL_CublName = CubeName.GetComponent<UILabel> ();
		UL_StartsLabel = StartsLabel.GetComponent<UILabel> ();//スタートボタンのラベル
		US_StartScreen = StartScreen.GetComponent<UISprite> ();
		UL_ReButton = ReButton.GetComponentInChildren<UILabel> ();
		UL_AIButton = AIButton.GetComponentInChildren<UILabel> ();
		UL_Prompt = Prompt.GetComponent<UILabel> ();
		UL_Start = StartTran.GetComponentInChildren<UILabel> ();
		UL_Stop = StopTran.GetComponentInChildren<UILabel> ();
		Sp= StepLabels.GetComponent<StepsPlay>();
		US_StartIcon= StartIcon.GetComponent<UISprite>();

		// Each step-name entry needs a text label at child 0 and a sign label at child 1, so both
		// lists line up with LabelStepName.
		foreach (Transform st in LabelStepName) {
			NameList.Add (st.GetChild (0).GetComponent<UILabel> ());//ステップ説明ウィンドの各テキストラベルリスト
			NameSign.Add(st.GetChild(1).GetComponent<UILabel>());//ステップの記号部分
		}
		foreach (Transform menu in Menus) {
			MenuList.Add (menu.GetComponent<MenuControl> ());
		}
	}
	void Start ()
	{

		// AllCB ends up index-aligned with AllColorButton, and an entry without a ColorButton adds
		// null.
		foreach(Transform color in AllColorButton){
			AllCB.Add(color.GetComponent<ColorButton>());
		}
	
		//スピードとひねりの強さは保存する
		Ui_Sd.value = PlayerPrefs.GetFloat ("SliderValue");
		// PlayerPrefs.GetFloat returns 0 for a missing key, so on a first run both sliders start
		// at 0.
		Ui_Sd1.value = PlayerPrefs.GetFloat ("Slider1Value");

	}
}
