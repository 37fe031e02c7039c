/*
 * Keeps per-tile state for a map tile and registers the tile in the shared tile grid at startup.
 * Start takes the grid controller, stores this GameObject in the grid by its world position, then
 * clears the link references and timer values. Other code uses the paired getters and setters, and
 * SetLoadStr(int) must size the string array before any indexed access.
 */
using UnityEngine;

public class MapSetting : MonoBehaviour {
	public MapType MT;
	private SpriteRenderer Img;
	public Sprite Alpha;
	public int X;
	public int Y;

	Vector3 Pos;

	[HideInInspector]
	public ActiveType ActiveFlag;

	[HideInInspector]
	public LandState land;

	[HideInInspector]
	public TileType tile;

	[HideInInspector]
	public WayVecter WV;

	[HideInInspector]
	public FourVecter FV;

	[HideInInspector]
	public TwoVecter TV;

	[HideInInspector]
	public TrapType trap;

	[HideInInspector]
	public TileController TC;

	[HideInInspector]
	public LadderTileType LadderEnum;

	private GameObject StartPos;
	private GameObject[] ArrStart;
	private GameObject LinkPos;

	private float Speed;
	private float TimeValue;
	private float TimeValue2;
	private float TimeValue3;

	private string LadderTypeStr;
	private string[] LoadStr;

	private bool Flag;

	/// <summary>
	/// TC must be set before SetTCSet indexes into it, and Pos is cached last so it holds the
	/// starting x and z.
	/// </summary>
	void Start () {
		TC = StaticGameInfor.TC;
		Img = gameObject.GetComponent<SpriteRenderer>();
		SetTCSet();
		SetGameObject ();
		SetAttribute ();
		Pos = gameObject.transform.position;
	}

	void SetTCSet(){
		// Adding half the grid size moves world x and z so that the grid centre lands on the
		// middle index, then the cast truncates; with 10 columns, x = 3.7 gives (int)8.7 = 8 and x
		// = -5 gives 0.
		int tx = (int)(transform.position.x + TC.tiles.Length/2);
		int ty = (int)(transform.position.z + TC.tiles[0].tile.Length/2);
		TC.tiles[tx].tile[ty] = gameObject;
	}

	void SetGameObject(){
		StartPos = null;
		LinkPos = null;
		ArrStart = null;
	}

	void SetAttribute(){
		Speed = 0;
		TimeValue = 0;
		TimeValue2 = 0f;
		TimeValue3 = 0f;
	}


	public GameObject GetStart(){
		return StartPos;
	}

	public void SetStart(GameObject obj){
		StartPos = obj;
	}

	public GameObject GetLink(){
		return LinkPos;
	}

	public void SetLink(GameObject obj){
		LinkPos = obj;
	}

	public GameObject[] GetArrStart(){
		return ArrStart;
	}

	public void SetArrStart(GameObject[] obj){
		ArrStart = obj;
	}

	public float GetSpeed(){
		return Speed;
	}

	public void SetSpeed(float value){
		Speed = value;
	}

	public float GetTimeValue(){
		return TimeValue;
	}

	public void SetTimeValue(float value){
		TimeValue = value;
	}


	public float GetTimeValue2(){
		return TimeValue2;
	}

	public void SetTimeValue2(float value){
		TimeValue2 = value;
	}

	public float GetTimeValue3(){
		return TimeValue3;
	}

	public void SetTimeValue3(float value){
		TimeValue3 = value;
	}
		
	public Vector3 GetTilePos(){
		// Only y follows the current transform, while x and z stay as cached in Start, so
		// SetTilePos moves do not change them here.
		Pos = new Vector3 (Pos.x, gameObject.transform.position.y, Pos.z);
		return Pos;
	}

	public void SetTilePos(Vector3 pos){
		gameObject.transform.position = pos;
	}

	public SpriteRenderer GetIMG(){
		return Img;
	}

	public string GetThisSprite(){
		return	Img.sprite.name;;
	}

	public string GetLadderStr(){
		return LadderTypeStr;
	}

	public void SetLadderStr(string str){
		LadderTypeStr = str;
	}

	/// <summary>
	/// Throws if SetLoadStr(int) has not yet sized the array or if i is out of range.
	/// </summary>
	public string GetLoadStr(int i){
		return LoadStr [i];
	}

	public string[] GetLoadStr(){
		return (LoadStr);
	}

	public bool GetFlag(){
		return Flag;
	}

	public void SetFlag(bool flag){
		Flag = flag;;
	}

	public void SetLoadStr(int i, string str){
		LoadStr [i] = str;
	}

	/// <summary>
	/// A null array is allocated at the requested length, even zero; otherwise a non-positive
	/// length drops the array, and a new length copies the first min(old, new) entries, so growing
	/// 3 to 5 keeps three strings and leaves two nulls.
	/// </summary>
	public void SetLoadStr(int i){
		if (LoadStr == null) {
			LoadStr = new string[i];
		}else if(i <= 0){
			LoadStr = null;
		}else if(LoadStr.Length != i){
			string[] tmpStr = LoadStr;
			LoadStr = new string[i];

			if(tmpStr.Length < LoadStr.Length){
				for(int j = 0; j < tmpStr.Length; j++){
					LoadStr[j] = tmpStr[j];
				}
			}else{
				for(int j = 0; j < LoadStr.Length; j++){
					LoadStr[j] = tmpStr[j];
				}
			}

		}

	}
}
