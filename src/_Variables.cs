/*
 * Holds the cube puzzle's shared state as public fields and nothing else. These include block
 * lookup tables keyed by id or name, block lists grouped by role (centre, edge, corner) and
 * counters and flags for the automatic reassembly steps. With no methods here, every value is
 * written and read by other scripts. The Hashtables store keys and values as object, so readers
 * must cast them, and a missing key yields null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class _Variables: MonoBehaviour {

	public Vector3 parentInitPos;//表示領域の基本位置
	public int CenTerNeedhomingAngle = 0;//ホーム位置に戻るための回転角度
	public bool IsCenterNull;//中央ブロック選択中どうか
	public Transform box64;//一番後ろの位置にあるブロック
	public bool StartAllStep = false;//全ステップ実行中かどうか
	public int StepNumber;//自動組み替えする時のステップ数
	public int HightStep;//ルービックキューブの高さ

	/// <summary>
	/// Starts empty; nothing here fills it.
	/// </summary>
	public List<Renderer> AllCubeRenderer= new List<Renderer>();//レンダラー全部を繰り返すやつ

	/// <summary>
	/// The position and rotation tables are separate, so an id may be present in one and missing
	/// from the other.
	/// </summary>
	public Hashtable IdToPos = new Hashtable();//ブロックのIdからポジションを登録
	public Hashtable IdToRos = new Hashtable();//ブロックのIdから回転を登録

	public List<TextureControl> AllTexture = new List<TextureControl>();//全部のBoxのテクスチャー
	public List<EveryBox> AllEb = new List<EveryBox>();//全部のBox

	public List<TextureControl> AllEdgeTc = new List<TextureControl>();//端Boxのテクスチャー

	public int printI = 0;//自動組み替え：何回目のログ書き込みか
	public bool IsCheckTc = false;//自動組み替え：チェックしたかどうか
	public EveryBox WillMoveEb;//自動組み替え：どのブロックがテストする前の位置にろかいするブロック

	public List<EveryBox> MovingBox= new List<EveryBox> ();//移動中のブロック達

	public List<Renderer> SelectedRender= new List<Renderer> ();//選んだブロック付ける印

	public Hashtable initIdTOKey = new Hashtable();//Box名称からIDを取得
	public Hashtable textureIdToInitId = new Hashtable();//TextureId-＞InitID
	public Hashtable initIdTotextureId = new Hashtable();//InitId-＞TextureId
	public Hashtable EbinitIdTOKey = new Hashtable();//EveryBox名称からIDを取得
	public Hashtable EbIdToInitId = new Hashtable();//EveryBoxId-＞InitID

	public List<EveryBox> CenterBox= new List<EveryBox> ();//自動組み替え：中央のブロック達
	public List<EveryBox> EdgeBox= new List<EveryBox> ();//自動組み替え：縁のブロック達
	public List<EveryBox> CornerBox= new List<EveryBox> ();//自動組み替え：隅のブロック達
	/// <summary>
	/// Starts at 0 and is never advanced here.
	/// </summary>
	public int step = 0;//自動組み替え：何ステップ目か
	public bool IsStartListMove = false;//一つ一つのステップを実行するかどうか

	public Hashtable Hash_MPos1 = new Hashtable ();//各辺の中央にあるブロック:位置１側
	public Hashtable Hash_MPos3 = new Hashtable ();//各辺の中央にあるブロック:位置２側
	public Hashtable Hash_MPos5 = new Hashtable ();//各辺の中央にあるブロック:奥側の位置２側（横でグルグルするような）
	public Hashtable Hash_MPos7 = new Hashtable ();//各辺の中央にあるブロック:手前の位置２側（横でグルグルするような）
	public List<EveryBox> WillRotationCenter= new List<EveryBox>();//動かす中央のブロック
	public List<int> WillRotationAngle = new List<int> ();//動かす中央のブロックの回転角度
	/// <summary>
	/// Defaults to 1; the comment gives it a plus or minus meaning, so it is expected to hold 1 or
	/// -1.
	/// </summary>
	public int IsAngleInveser = 1;//動かす中央のブロックの回転角度方向　プラスかマイナスか
	/// <summary>
	/// Typed as object, so it can hold any value and readers must cast it.
	/// </summary>
	public object State_Now;//自動組み替え：現在行われているステップ

	public List<StepClick> AllSc= new List<StepClick>();//ステップ名称達

	public List<TextureControl> CrossTexture = new List<TextureControl>();//手動でとく時に使うテクスチャー

	public TextureControl HomingTc;//番で止まっている時に使うテクスチャー
	/// <summary>
	/// Has no initializer, so it stays null until assigned elsewhere or through the inspector.
	/// </summary>
	public int[] centerRotateCubes;//時計回りに回転しいてる中心ブロック達
	/// <summary>
	/// Starts false.
	/// </summary>
	public bool IsOnce = false;//ブロックが中央位置に戻る時に一回だけ処理
}
