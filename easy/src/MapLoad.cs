/*
 * Builds one stage layout from XML each time the object is enabled. OnEnable derives the theme
 * from the chapter index, spawns a ParentObj prefab and finds its clone by name, then rolls a
 * stage number from 1 to 20. It loads Resources/LadderXml/<number> and hands the parsed document
 * to SetMap. SetMap calls one setter per tile kind in a fixed order. Each setter reads parallel
 * lists of position and attribute nodes under /FlipFlip/<Node>, then either instantiates
 * TilePrefabs or reuses a preplaced tile from the tiles grid, and configures components on it.
 * SetNTSprite must run before SetNorTile and SetLadder, because both read the sprite fields it
 * fills.
 */
using UnityEngine;
using System.Globalization;

public class MapLoad : MonoBehaviour {
	[System.Serializable]
	public class dTileClass
	{
		/// <summary>
		/// One column of preplaced tiles. GetTile indexes it by row.
		/// </summary>
		public GameObject[] tile;
	}
	
	/// <summary>
	/// Preplaced tile grid read by GetTile as tiles[PosX+4].tile[PosZ+10]. Ground and Cannon
	/// entries use it instead of spawning new objects.
	/// </summary>
	public dTileClass[] tiles;
	
	/// <summary>
	/// Most recently created or fetched tile. It is shared by all setters and by SetChild.
	/// </summary>
	GameObject temp;
	
	//임시 리셋 플래그 
	bool ReSetFlag;
	
	/// <summary>
	/// Read only by SetChild, which borrows the parent of Map[0].
	/// </summary>
	public GameObject[] Map;//파싱한 오브젝트 데이터 옮겨오기위한 오브젝트 배열
	
	private string StartTileSprite1;
	private string StartTileSprite2;
	private string EndTileSprite1;
	private string EndTileSprite2 ;
	private string BossTileTexture;
	
		
	//불러올 스테이지 네임
	public string StageName;
	
	//스테이지 네임은 1~20
	int LadderStageName;

	//텍스트에셋 
	private TextAsset textAsset ;
		
	public GameObject TilePrefabs;
	
	GameObject _Temp;
	
		
	GameObject ParentObj;

	
	/// <summary>
	/// Chapter group used by every SetStart call. The integer division makes ChapterIndex 9 give
	/// theme 2.
	/// </summary>
	int theme;
	
	void Awake()
	{
		// Publishes this component through StaticUIInfor so other scripts can reach it.
		StaticUIInfor.ML = gameObject.GetComponent<MapLoad>();

	}
	
	/// <summary>
	/// Once set, later OnEnable calls skip the XML load but still spawn a new parent and roll a
	/// stage number. Nothing in this class clears the flag.
	/// </summary>
	public void SetReSetFlag()
	{
	   ReSetFlag = true;
	}
	
	// Use this for initialization
	void Start () {
	  // Integer division sets the height before multiplying. Width 1280 gives 1280/16*9 = 720, and
	  // width 1000 gives 62*9 = 558.
	  Screen.SetResolution(Screen.width,Screen.width/16*9,true);
	  BGMManager.Instance.Stop();
	}
	  void OnEnable()
	{
		theme = StaticChapterInfor.ChapterIndex/4;
	  // The parent must be instantiated before Find, which locates it by the "(Clone)" name Unity
	  // gives the copy.
	  SetParent();
	  _Temp = GameObject.Find("ParentObj(Clone)");
	  // The upper bound is exclusive for ints, so the result is 1 to 20, matching the asset names.
	  LadderStageName = Random.Range(1,21);
	  
	  if(!ReSetFlag)
	  {
	    xmlLoad();	
	  }
	}

	
	
	void xmlLoad()
	{
	  
	  //xmlDocument 객체 초기화
	  System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
	  // With no resolver, parsing does not fetch external DTDs or entities.
	  xmldoc.XmlResolver = null;
	  
	  //불러오는 스테이지 네임을 지정함
	  StageName = LadderStageName.ToString();
	  
	  //스테이지 불러옴
	  textAsset = (TextAsset)Resources.Load("LadderXml/"+ StageName,typeof(TextAsset));

	  //xmldoc.load 
	  xmldoc.LoadXml(textAsset.text);
	  
	  //맵에 필요한 조건 값들
	  SetMap(xmldoc);
	}
	
	
	
	void SetChild()
	{
	  // Moves temp under the same parent as Map[0].
	  temp.transform.parent = Map[0].transform.parent;
	}

	//맵오브젝트를 복수로 생성하기 위한 함수
	void SetMap(System.Xml.XmlDocument xmldoc)
	{
      // Land, normal tiles, moving walks, broken tiles, ground, ladders, teleports, then cannons.
      // Each setter returns early on its own when its nodes are missing, without stopping the
      // others.
      SetLand(xmldoc);
	  SetNTSprite(xmldoc);
	  SetNorTile(xmldoc);
	  SetMovingWalk(xmldoc);
	  SetBroken(xmldoc);
	  SetGround(xmldoc);
	  SetLadder(xmldoc);
	  SetTeleport(xmldoc);
	  SetCannon(xmldoc);
	}
	
	/// <summary>
	/// Spawns at pos with no rotation.
	/// </summary>
	GameObject SetInstantiate(GameObject prefeb, Vector3 pos)
	{
	  return Instantiate(prefeb,pos,Quaternion.identity) as GameObject;
	  
	}
	
	void SetLand( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Land";
	  //1.로드할 타일의 포지션값을 받아온다
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  
	  if(v_pos == null){return;}
	  
	  // Attribute lists are matched to positions by index i. A list shorter than the positions
	  // makes the loop throw.
	  string[] s_sprite = GetstringArrAttribute(xmldoc,Node,"Sprite");
	  if( s_sprite == null){return;}
	  string[] s_Land_state = GetstringArrAttribute(xmldoc,Node,"LandState");
	  if(s_Land_state == null){return;}
	  
	  int[] i_x = GetintArrAttribute(xmldoc,Node,"X");
	  if(i_x == null){return;}
	  
	  int[] i_y = GetintArrAttribute(xmldoc,Node,"Y");
	  if(i_y == null){return;}
	  //2. 받아온 포지션에 오브젝트 생성
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		// Converts a local position to grid indices. PosX 3 and PosZ -7 give 7 and 3, and the int
		// cast truncates toward zero.
		int li_x =(int)( v_pos[i].x + 4.0f );
		int li_y =(int)( v_pos[i].z + 10.0f );
		//프리팹 생성위치 조정으로 인해 나누기 체크 X
		temp = Instantiate(TilePrefabs,new Vector3(li_x+20f,0f,li_y),Quaternion.identity)as  GameObject;
		
		// Parenting comes before localPosition so the XML position is taken relative to the
		// ParentObj clone, not the spawn point.
		temp.transform.parent = _Temp.transform;
		temp.transform.localPosition = v_pos[i];
		temp.tag = "Brick";
		
		// Entries marked "None" are still created and parented, only deactivated.
		if( s_Land_state[i] != "None" )
		{
			
			// The string overload adds the component by its type name.
			temp.AddComponent("LandController");
			temp.GetComponent<LandController>().SetStart(theme,s_Land_state[i],s_sprite[i],i_x[i],i_y[i]);
			
		}
		else
		{
		  temp.SetActive(false);
		}
	  }
	  
	}
	
	//받아온 오브젝트들에 사용할 스프라이트파일 지정
	void SetNTSprite(System.Xml.XmlDocument xmldoc)
	{
	  // Sprite names are read from the first NTSprite node. If a value fails the check, the method
	  // returns and leaves later sprite fields as they were.
	  string Node = "Tiles/Tile/NTSprite";
	  
	  string s_Temp = GetstringAttribute(xmldoc,Node,"StartTileSprite1");
	  if(s_Temp == null){return;}
	  StartTileSprite1 = s_Temp;
	  
	  s_Temp = GetstringAttribute(xmldoc,Node,"StartTileSprite2");
	  if(s_Temp == null){return;}
	  StartTileSprite2 = s_Temp;
	  
	  s_Temp = GetstringAttribute(xmldoc,Node,"EndTileSprite1");
	  if(s_Temp == null){return;}
	  EndTileSprite1 = s_Temp;
	  
	  s_Temp = GetstringAttribute(xmldoc,Node,"EndTileSprite2");
	  if(s_Temp == null){return;}
	  EndTileSprite2 = s_Temp;
	  
	}
	
	
	void SetNorTile( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Tile/NorTile";
	  //1.로드할 타일의 포지션값을 받아온다
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  
	  if(v_pos == null){return;}
	  
	  //2. 받아온 포지션에 오브젝트 생성
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		int li_x =(int)( v_pos[i].x + 4.0f );
		int li_y =(int)( v_pos[i].z + 10.0f );
		//프리팹 생성위치 조정으로 인해 나누기 체크 X
		temp = Instantiate(TilePrefabs,new Vector3(li_x+20,0f,li_y),Quaternion.identity)as  GameObject;
		temp.transform.parent = _Temp.transform;
		temp.AddComponent("FlipTile");
		temp.tag = "NorTile";
		temp.transform.localPosition = v_pos[i];
		
		FlipTile FlipCls = temp.GetComponent<FlipTile>();
		// Five slots: 0 and 3 come from the parity below, 1 and 2 are fixed names, and 4 is left
		// null.
		FlipCls.TileTexture = new string[5];
		FlipCls.TileTexture[1] = "Tile_Normal_SelectTile";
		FlipCls.TileTexture[2] = "Tile_Normal_ExFilpTile";
		
		string _ani = null;
		
		
		// Checkerboard by parity. (2,4) and (1,3) get set 1 with GreenRotation, while (2,3) and
		// (1,4) get set 2 with GreenRRotation. A negative odd float such as -1 % 2 gives -1, so it
		// takes the odd branch.
		if(v_pos[i].x % 2 == 0)
		{
			
			if(v_pos[i].z % 2 == 0)
			{
				FlipCls.TileTexture[0] = StartTileSprite1;
				FlipCls.TileTexture[3] = EndTileSprite1;
				_ani = "GreenRotation";
			}
			else
			{
				FlipCls.TileTexture[0] = StartTileSprite2;
				FlipCls.TileTexture[3] = EndTileSprite2;
				_ani = "GreenRRotation";
			}
			
		}
		else
		{
			
			if(v_pos[i].z % 2 == 0)
			{
				FlipCls.TileTexture[0] = StartTileSprite2;
				FlipCls.TileTexture[3] = EndTileSprite2;
				 
				_ani = "GreenRRotation";
			}
			else
			{
				FlipCls.TileTexture[0] = StartTileSprite1;
				FlipCls.TileTexture[3] = EndTileSprite1;
				 
				_ani = "GreenRotation";
			}
			
		}
		
		
		FlipCls.SetStart(theme,_ani);
		
		// Normal tiles are registered in the shared StaticGameInfor.NorTile list. Ladder tiles
		// share the tag but are not added there.
		StaticGameInfor.NorTile.Add(temp);
	  }
	  
	}
	
	void SetTeleport( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Tile/Teleport";
	  //1.로드할 타일의 포지션값을 받아온다
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);

	  if(v_pos == null){return;}
	  
	  // LinkPos entries pair with ThisPos entries by index to give each teleport its target.
	  Vector3[] v_link_pos = GetArrPos(xmldoc,Node,true);
	  
	  if(v_link_pos == null){return;}
	  
	  string[] s_MoveVector = GetstringArrAttribute(xmldoc,Node,"MoveVector");
	  // MoveVector is optional. When absent, each teleport receives null.
	  if(s_MoveVector == null)
	  {
		s_MoveVector = new string[v_pos.Length];
	  }
	  //2. 받아온 포지션에 오브젝트 생성
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		int li_x =(int)( v_pos[i].x + 4.0f );
		int li_y =(int)( v_pos[i].z + 10.0f );
		//프리팹 생성위치 조정으로 인해 나누기 체크 X
		temp = Instantiate(TilePrefabs,new Vector3(li_x,0f,li_y),Quaternion.identity)as  GameObject;
		temp.AddComponent("TeleportTile");
		temp.AddComponent("Navi");
		temp.tag = "TeleportTile";
		temp.transform.parent = _Temp.transform;
		temp.transform.localPosition = v_pos[i];
		
		temp.GetComponent<TeleportTile>().SetStart(theme,v_link_pos[i],s_MoveVector[i]);
	  }
	  
	}
	
	void SetMovingWalk( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Tile/MovingWalk";
	  //1.로드할 타일의 포지션값을 받아온다
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  
	  if(v_pos == null){return;}

	  // Speed and direction are both required. A missing list skips every moving walk.
	  float[] f_MoveSpeed = GetfloatArrAttribute(xmldoc,Node,"MoveSpeed");
	  if(f_MoveSpeed == null){return;}
	  
	  
	  string[] s_MoveVector = GetstringArrAttribute(xmldoc,Node,"MoveVector");
	  
	  if(s_MoveVector == null){return;}
	  //2. 받아온 포지션에 오브젝트 생성
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		int li_x =(int)( v_pos[i].x + 4.0f );
		int li_y =(int)( v_pos[i].z + 10.0f );
		//프리팹 생성위치 조정으로 인해 나누기 체크 X
		temp = Instantiate(TilePrefabs,new Vector3(li_x+20,0f,li_y),Quaternion.identity)as  GameObject;
		temp.AddComponent("MovingWalkTile");
		temp.AddComponent("Navi");
		temp.tag = "MovingWalkTile";
		temp.transform.parent = _Temp.transform;
		temp.transform.localPosition = v_pos[i];
		temp.GetComponent<MovingWalkTile>().SetStart(theme,s_MoveVector[i],null,f_MoveSpeed[i],0f);
	  }
	  
	}
	
	void SetBroken( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Tile/Broken";
	  
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  
	  if(v_pos == null){return;}
	  
	  string[] s_sprite = GetstringArrAttribute(xmldoc,Node,"Sprite");
	  
	  if(s_sprite == null){return;}
	  
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		int li_x =(int)( v_pos[i].x + 4.0f );
		int li_y =(int)( v_pos[i].z + 10.0f );
		
		// BrokenTile receives the grid indices as well as its sprite name.
		temp = Instantiate(TilePrefabs,new Vector3(li_x,0f,li_y),Quaternion.identity)as  GameObject;
		
		temp.AddComponent("BrokenTile");
		temp.AddComponent("Navi");
		temp.transform.parent = _Temp.transform;
		temp.transform.localPosition = v_pos[i];
		temp.GetComponent<BrokenTile>().SetStart(theme,s_sprite[i],li_x,li_y);
		
	  }
	}
	
	
	void SetGround( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Tile/Ground";
	  
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  
	  if(v_pos == null){return;}
	  
	  string[] s_sprite = GetstringArrAttribute(xmldoc,Node,"Sprite");
	  
	  if(s_sprite == null){return;}
	  
	  int li_x,li_y;
	  
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		li_x =(int)( v_pos[i].x + 4.0f );
		li_y =(int)( v_pos[i].z + 10.0f );
	    // Ground reuses a preplaced grid tile without instantiating or reparenting it, so
	    // localPosition is relative to that tile's own parent. Indices outside the grid throw.
	    temp = GetTile(li_x,li_y);
		
		temp.AddComponent("Navi");
		
	    temp.transform.localPosition = v_pos[i];
		
	    // Picks the theme's sprite component on the tile and applies the XML sprite name.
	    temp.GetComponent<TileParent>().GetSprite(theme).SetSprite(s_sprite[i]);
	    
	  }
	}
	
	
	void SetLadder( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Tile/LadderGame";
	  
	  //현재 타일 포지션 x,y,z
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  
	  if(v_pos == null){return;}
	  
	  string[] s_LadderType = GetstringArrAttribute(xmldoc,Node,"LadderType");
	  
	  if(s_LadderType == null){return;}
	  
	  
	  //오브젝트를 생성후 변수 세팅 프리팹 생성
	  for(int i = 0; i<v_pos.Length; i++)
	  {
		int li_x = (int)( v_pos[i].x + 4.0f );
	    int li_y = (int)( v_pos[i].z + 10.0f );
		
		temp = Instantiate(TilePrefabs,new Vector3(li_x,0f,li_y),Quaternion.identity)as  GameObject;
		
		temp.transform.parent = _Temp.transform;
		// Ladder tiles get the same flip-tile setup as normal tiles plus a LadderType built from
		// the XML type string.
		temp.AddComponent("LadderType");
		
		temp.AddComponent("FlipTile");
		temp.tag = "NorTile";
		temp.transform.localPosition = v_pos[i];
		
		FlipTile FlipCls = temp.GetComponent<FlipTile>();
		FlipCls.TileTexture = new string[5];
		FlipCls.TileTexture[1] = "Tile_Normal_SelectTile";
		FlipCls.TileTexture[2] = "Tile_Normal_ExFilpTile";
		
		string _ani = null;
		
		
		if(v_pos[i].x % 2 == 0)
		{
			
			if(v_pos[i].z % 2 == 0)
			{
				FlipCls.TileTexture[0] = StartTileSprite1;
				FlipCls.TileTexture[3] = EndTileSprite1;
				_ani = "GreenRotation";
			}
			else
			{
				FlipCls.TileTexture[0] = StartTileSprite2;
				FlipCls.TileTexture[3] = EndTileSprite2;
				_ani = "GreenRRotation";
			}
			
		}
		else
		{
			
			if(v_pos[i].z % 2 == 0)
			{
				FlipCls.TileTexture[0] = StartTileSprite2;
				FlipCls.TileTexture[3] = EndTileSprite2;
				 
				_ani = "GreenRRotation";
			}
			else
			{
				FlipCls.TileTexture[0] = StartTileSprite1;
				FlipCls.TileTexture[3] = EndTileSprite1;
				 
				_ani = "GreenRotation";
			}
			
		}
		
		
		FlipCls.SetStart(theme,_ani);

		temp.GetComponent<LadderType>().SetStart(s_LadderType[i]);
		
	  }
	}
	
	void SetCannon( System.Xml.XmlDocument xmldoc )
	{
	  string Node = "Tiles/Trap/Cannon";
	  
	  Vector3[] v_pos = GetArrPos(xmldoc,Node,false);
	  if(v_pos == null){return;}
	  
	  // Each cannon's LinkPos entry is passed along with its own position, paired by index.
	  Vector3[] v_link_pos = GetArrPos(xmldoc,Node,true);
	  if(v_link_pos == null){return;}
	  
	  //대포의 스프라이트 정보
	  string[] s_sprite = GetstringArrAttribute(xmldoc,Node,"Sprite");
	  if(s_sprite == null){return;}
	  
	  float[] s_BulletSpeed = GetfloatArrAttribute(xmldoc,Node,"BulletSpeed");
	  if(s_BulletSpeed == null){return;}
	  
	  float[] s_ShotTime = GetfloatArrAttribute(xmldoc,Node,"ShotTime");
	  if(s_ShotTime == null){return;}
	  string[] s_CannonState = GetstringArrAttribute(xmldoc,Node,"CannonState");
	  if(s_CannonState == null){return;}

     
	  //오브젝트를 생성후 변수 세팅 프리팹 생성
	  for(int i = 0; i<v_pos.Length; i++)
	  {
	    int li_x = (int)( v_pos[i].x + 4.0f );
	    int li_y =(int)( v_pos[i].z + 10.0f );
		
		// Cannons also reuse grid tiles, so a cell listed as both Ground and Cannon ends up as one
		// object carrying both setups.
		temp = GetTile(li_x,li_y);
		temp.AddComponent("Cannon");
		temp.transform.localPosition = v_pos[i];
		
		temp.GetComponent<Cannon>().SetStart(theme,v_pos[i],v_link_pos[i],s_ShotTime[i],s_BulletSpeed[i],s_CannonState[i],s_sprite[i]);
		
	  }
	}



	
	
	/// <summary>
	/// Single-position variant that reads only the first matching node.
	/// </summary>
	Vector3 GetPos(System.Xml.XmlDocument xmldoc,string Node,bool linkFalg)
	{
	  Vector3 pos;
	  System.Xml.XmlNodeList xnl_x;
	  System.Xml.XmlNodeList xnl_y;
	  System.Xml.XmlNodeList xnl_z;
	  
	  if(!linkFalg)
	  {
		xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/ThisPos/PosX");
		xnl_y = xmldoc.SelectNodes("/FlipFlip/"+Node+"/ThisPos/PosY");
		xnl_z = xmldoc.SelectNodes("/FlipFlip/"+Node+"/ThisPos/PosZ");
	  }
	  else
	  {
		xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/LinkPos/PosX");
		xnl_y = xmldoc.SelectNodes("/FlipFlip/"+Node+"/LinkPos/PosY");
		xnl_z = xmldoc.SelectNodes("/FlipFlip/"+Node+"/LinkPos/PosZ");
	  }

	  
	  
	  // Invariant culture makes "1.5" parse the same on devices whose locale uses a decimal comma.
	  pos = new Vector3(float.Parse(xnl_x[0].InnerText, CultureInfo.InvariantCulture),float.Parse(xnl_y[0].InnerText, CultureInfo.InvariantCulture),float.Parse(xnl_z[0].InnerText, CultureInfo.InvariantCulture));
	  return pos;
	}
	
	Vector3[] GetArrPos(System.Xml.XmlDocument xmldoc,string Node,bool linkFalg)
	{

	  Vector3[] pos;
	  System.Xml.XmlNodeList xnl_x;
	  System.Xml.XmlNodeList xnl_y;
	  System.Xml.XmlNodeList xnl_z;
	  
	  if(!linkFalg)
	  {
		xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/ThisPos/PosX");
		xnl_y = xmldoc.SelectNodes("/FlipFlip/"+Node+"/ThisPos/PosY");
		xnl_z = xmldoc.SelectNodes("/FlipFlip/"+Node+"/ThisPos/PosZ");
	  }
	  else
	  {
		xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/LinkPos/PosX");
		xnl_y = xmldoc.SelectNodes("/FlipFlip/"+Node+"/LinkPos/PosY");
		xnl_z = xmldoc.SelectNodes("/FlipFlip/"+Node+"/LinkPos/PosZ");
	  }

	  // XmlNodeList's indexer returns null past the end, so this detects an empty list. The Y and
	  // Z lists are assumed to be at least as long as X.
	  if(xnl_x[0] == null)return null;
	  pos = new Vector3[xnl_x.Count];
	  
	  for(int i = 0; i < pos.Length ;i++)
	  {

		pos[i] = new Vector3(float.Parse(xnl_x[i].InnerText, CultureInfo.InvariantCulture),float.Parse(xnl_y[i].InnerText, CultureInfo.InvariantCulture),float.Parse(xnl_z[i].InnerText, CultureInfo.InvariantCulture));
	  }
	  return pos;
	}
	
	
	/// <summary>
	/// Returns -100 as a marker when the node is absent.
	/// </summary>
	int GetintAttribute(System.Xml.XmlDocument xmldoc,string Node,string Attribute)
	{
	  int i_count;
	  
	  System.Xml.XmlNodeList xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/"+Attribute);
	  
	  if(xnl_x[0]!= null)
	  {
		i_count = int.Parse(xnl_x[0].InnerText);
		return i_count;
	  }
	  else
	  {
		return -100;
	  }
	}
	
	int[] GetintArrAttribute(System.Xml.XmlDocument xmldoc,string Node,string Attribute)
	{
	  int[] i_count;
	  
	  System.Xml.XmlNodeList xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/"+Attribute);
	  
	  if(xnl_x[0]!= null)
	  {
		i_count = new int[xnl_x.Count];
		for(int i = 0; i <xnl_x.Count; i++)
		{
		  i_count[i] = int.Parse(xnl_x[i].InnerText);
		}
		return i_count;
	  }
	  else
	  {
		return null;
	  }
	}
	
	/// <summary>
	/// Returns -100f as a marker when the node is absent.
	/// </summary>
	float GetfloatAttribute(System.Xml.XmlDocument xmldoc,string Node,string Attribute)
	{
	  float f_count;
	  
	  System.Xml.XmlNodeList xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/"+Attribute);
	  
	  if(xnl_x[0]!= null)
	  {
		f_count = float.Parse(xnl_x[0].InnerText, CultureInfo.InvariantCulture);
		return f_count;
	  }
	  else
	  {
		return -100f;
	  }
	}
	
	
	
	float[] GetfloatArrAttribute(System.Xml.XmlDocument xmldoc,string Node,string Attribute)
	{
	  float[] f_count;
	  
	  System.Xml.XmlNodeList xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/"+Attribute);
	  
	  if(xnl_x[0]!= null)
	  {
		f_count = new float[xnl_x.Count];
		for(int i = 0;i<f_count.Length;i++)
		{
		  f_count[i] = float.Parse(xnl_x[i].InnerText, CultureInfo.InvariantCulture);
		}
		return f_count;
	  }
	  else
	  {
		return null;
	  }
	}
	
	/// <summary>
	/// Unlike the array helpers, this returns string.Empty rather than null when the node is
	/// absent.
	/// </summary>
	string GetstringAttribute(System.Xml.XmlDocument xmldoc,string Node,string Attribute)
	{
	  string s_count;
	  
	  System.Xml.XmlNodeList xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/"+Attribute);
	  
	  if(xnl_x[0]!= null)
	  {
		s_count = xnl_x[0].InnerText.ToString();
		return s_count;
	  }
	  else
	  {
		return string.Empty;
	  }
	}
	
	string[] GetstringArrAttribute(System.Xml.XmlDocument xmldoc,string Node,string Attribute)
	{
	  string[] s_count;
	  
	  System.Xml.XmlNodeList xnl_x = xmldoc.SelectNodes("/FlipFlip/"+Node+"/"+Attribute);
	  
	  if(xnl_x[0]!= null)
	  {
		s_count = new string[xnl_x.Count];
		for(int i=0;i<s_count.Length;i++)
		{
		  s_count[i] = xnl_x[i].InnerText.ToString();
		}
		return s_count;
	  }
	  else
	  {
		return null;
	  }
	}
	
	
	/// <summary>
	/// i is the column from PosX+4 and j the row from PosZ+10.
	/// </summary>
	GameObject GetTile(int i, int j)
	{
	 return tiles[i].tile[j];
	}
	
	
	/// <summary>
	/// Loads and spawns the prefab at (24,0,-10) on every enable. The clone is not kept here, and
	/// OnEnable finds it afterwards by name.
	/// </summary>
	void SetParent()
	{
	 ParentObj =(GameObject)Resources.Load("Prefab/ParentObj");
	 Instantiate(ParentObj,new Vector3(24f,0f,-10f),Quaternion.identity);
	}
	
	public GameObject GetParent()
	{
	  return _Temp;
	}
	
	/// <summary>
	/// Destroying the parent removes every spawned tile under it. Grid tiles reused by Ground and
	/// Cannon are not its children and stay.
	/// </summary>
	public void TileReset()
	{
		Destroy(_Temp);
	}
}
