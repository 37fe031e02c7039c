/*
 * Builds a ladder stage's board from XML. SetMapSet records the stage name and gathers every
 * object tagged Maping. Start then loads the TextAsset at LadderXml/StageName from Resources,
 * parses it and runs SetMap. Each section reads parallel lists of positions and values with
 * GetArrPos and the Get*Attribute helpers, finds the MapSetting at each position, and writes its
 * type, sprite and settings. Sprites are matched by name against the arrays on the attached
 * SpriteArr, and teleport and cannon cells are linked to a cell of the shared TC grid.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;

public class LadderMapReset : MonoBehaviour {

	/// <summary>
	/// Tile controller taken from StaticGameInfor in Start; its tiles grid supplies the cells that
	/// teleports and cannons link to.
	/// </summary>
	TileController TC;
	GameObject temp;
	/// <summary>
	/// Scratch holder for the MapSetting being filled. Every section loop overwrites it for each
	/// tile, so no value carries over between sections.
	/// </summary>
	MapSetting MS;
	public GameObject[] Map;
	SpriteArr SA;

	/// <summary>
	/// Checkerboard sprites for normal tiles, stored by SetNTSprite and painted by SetNorTile.
	/// </summary>
	Sprite StartTileSprite1, StartTileSprite2, BossTileTexture;
	string StageName;

	TextAsset textAsset;

	/// <summary>
	/// Candidate cells gathered by SetMapSet. GetMaping searches only this array, so cells tagged
	/// after SetMapSet runs are never found.
	/// </summary>
	GameObject[] Maping;

	/// <summary>
	/// Must run before Start. xmlLoad builds the resource path from StageName, and every section
	/// looks up cells in Maping, which would still be null otherwise.
	/// </summary>
	public void SetMapSet(string _StageName) {
		StageName = _StageName;
		Maping = GameObject.FindGameObjectsWithTag ("Maping");
	}

	void Start () {
		TC = StaticGameInfor.TC;

		SA = gameObject.GetComponent<SpriteArr>();

		// Height is width/16*9 in integer math, so the result is always 16:9 rounded down to a
		// multiple of 9: a width of 1920 gives 1080, and a width of 1000 gives 62*9 = 558.
		Screen.SetResolution(Screen.width, Screen.width/16 * 9, true);

		xmlLoad ();
	}

	void xmlLoad() {
		XmlDocument xmldoc = new XmlDocument ();
		// With no resolver, the parser fetches no external DTDs or entities that the stage text
		// might reference.
		xmldoc.XmlResolver = null;

		// Resources.Load returns null when no asset exists at the path, and the textAsset.text
		// read below then throws.
		textAsset = (TextAsset)Resources.Load ("LadderXml/" + StageName, typeof(TextAsset));

		xmldoc.LoadXml (textAsset.text);

		SetMap (xmldoc);
	}

	/// <summary>
	/// SetNTSprite must come before SetNorTile, which paints with the two sprites it stores. When a
	/// cell appears in several sections, the later section overwrites its MT, tile and sprite.
	/// </summary>
	void SetMap(XmlDocument xmldoc) {
		SetLand (xmldoc);
		SetNTSprite (xmldoc);
		SetNorTile (xmldoc);
		SetMovingWalk (xmldoc);
		SetBroken (xmldoc);
		SetGround (xmldoc);
		SetLadder (xmldoc);
		SetTeleport (xmldoc);
		SetCannon (xmldoc);
	}

	/// <summary>
	/// Matches on x and z only, with exact float equality; y is ignored. The first match wins. A
	/// null result is not checked by any caller, so an XML position with no matching cell throws on
	/// the next MS access.
	/// </summary>
	MapSetting GetMaping(Vector3 tilePos) {
		foreach (GameObject temp in Maping) {
			if (temp.transform.position.x == tilePos.x) {
				if (temp.transform.position.z == tilePos.z) {
					return temp.GetComponent<MapSetting>();
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Chooses a SpriteArr array by substring, then looks up the exact name in it. The leading
	/// underscore keeps "_Natural1" from matching a name containing "NonNatural1". Returns null
	/// when no branch matches or the name is not in the chosen array.
	/// </summary>
	Sprite ChackTag(string sprite) {
		if (sprite.IndexOf ("Land") >= 0) {
			if (sprite.IndexOf ("_Natural1") >= 0) {
				return SpriteArrIndex (SA.Land_Natural1, sprite);
			} else if (sprite.IndexOf ("_Natural2") >= 0) {
				return SpriteArrIndex (SA.Land_Natural2, sprite);
			} else if (sprite.IndexOf ("NonNatural1") >= 0) {
				return SpriteArrIndex (SA.Land_NonNatural1, sprite);
			} else if (sprite.IndexOf ("NonNatural2") >= 0) {
				return SpriteArrIndex (SA.Land_NonNatural2, sprite);
			} else if (sprite.IndexOf ("Fence") >= 0) {
				if (sprite.IndexOf ("Px1") >= 0) {
					return SpriteArrIndex (SA.Land_Fence_Px1, sprite);
				} else if (sprite.IndexOf ("Px2") >= 0) {
					return SpriteArrIndex (SA.Land_Fence_Px2, sprite);
				} else if (sprite.IndexOf ("Px3") >= 0) {
					return SpriteArrIndex (SA.Land_Fence_Px3, sprite);
				}
			} 
		} 

		// A Land name that matched none of the subgroups above falls through to these checks.
		if (sprite.IndexOf ("Tile") >= 0) {
			if (sprite.IndexOf ("Normal") >= 0) {
				return SpriteArrIndex (SA.Tile_Normal, sprite);
			} else if (sprite.IndexOf ("Special") >= 0) {
				return SpriteArrIndex (SA.Tile_Special, sprite);
			} 
		} 

		if (sprite.IndexOf ("Trap") >= 0) {
			if (sprite.IndexOf ("Damage") >= 0) {
				return SpriteArrIndex (SA.Trap_Damage, sprite);
			} else if (sprite.IndexOf ("Disturb") >= 0) {
				return SpriteArrIndex (SA.Trap_Disturb, sprite);
			}
		} 

		return null;
	}

	/// <summary>
	/// Linear search for an exact, case-sensitive name match; the first equal entry wins, and null
	/// means not found.
	/// </summary>
	Sprite SpriteArrIndex(Sprite[] SArr, string sprite) {
		for (int i = 0; i < SArr.Length; i++) {
			if (SArr [i].name.Equals (sprite)) {
				return SArr [i];
			}
		}

		return null;
	}

	/// <summary>
	/// Only the exact spellings below are recognised, including "UP" in capitals. Any other text
	/// becomes Right.
	/// </summary>
	FourVecter GetFourVecter(string fv) {
		switch (fv) {
		case "Right":
			return FourVecter.Right;

		case "Left":
			return FourVecter.Left;

		case "UP":
			return FourVecter.UP;

		case "Down":
			return FourVecter.Down;
		}

		return FourVecter.Right;
	}

	/// <summary>
	/// Labels must match exactly, including "RIGTH". Any unknown label becomes DOWN.
	/// </summary>
	LadderTileType LadderTile(string lt) {
		switch (lt) {
		case "NONE":
			return LadderTileType.NONE;

		case "LEFT":
			return LadderTileType.LEFT;

		case "RIGTH":
			return LadderTileType.RIGTH;

		case "DOWN":
			return LadderTileType.DOWN;

		case "EMPTY":
			return LadderTileType.EMPTY;

		case "ARRIVAL":
			return LadderTileType.ARRIVAL;
		}

		return LadderTileType.DOWN;
	}

	/// <summary>
	/// Position, Sprite, LandState, X and Y are parallel lists read by index. If any one of them is
	/// absent, the whole section is skipped, even when no tile is Multi. Each list must hold at
	/// least as many entries as there are positions.
	/// </summary>
	void SetLand(XmlDocument xmldoc) {
		string node = "Tiles/Land";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		string[] landState = GetstringArrAttribute (xmldoc, node, "LandState");
		if (landState == null) {
			return;
		}

		int []X = GetintArrAttribute (xmldoc, node, "X");
		if (X == null) {
			return;
		}

		int []Y = GetintArrAttribute (xmldoc, node, "Y");
		if (Y == null) {
			return;
		}

		for(int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.GetIMG ().sprite = ChackTag (sprite [i]);
			MS.MT = MapType.Landmark;

			// X and Y are copied only for Multi. An unrecognised state leaves MS.land unchanged.
			if (landState [i] == "None") {
				MS.land = LandState.None;
			} else if (landState [i] == "Single") {
				MS.land = LandState.Single;
			} else if (landState [i] == "Multi") {
				MS.land = LandState.Multi;
				MS.X = X [i];
				MS.Y = Y [i];
			} else if (landState [i] == "Fence") {
				MS.land = LandState.Fence;
			} 
		}
	}

	/// <summary>
	/// Both values are read from the first NTSprite node. An unmatched name leaves the field null,
	/// and SetNorTile then paints a null sprite.
	/// </summary>
	void SetNTSprite(XmlDocument xmldoc) {
		string node = "Tiles/Tile/NTSprite";

		string temp = GetstringAttribute (xmldoc, node, "StartTileSprite1");
		if (temp == null) {
			return;
		}

		StartTileSprite1 = ChackTag (temp);

		temp = GetstringAttribute (xmldoc, node, "StartTileSprite2");
		if (temp == null) {
			return;
		}

		StartTileSprite2 = ChackTag (temp);
	}

	void SetNorTile(XmlDocument xmldoc) {
		string node = "Tiles/Tile/NorTile";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Tile;
			MS.tile = TileType.NorTile;

			// Same parity of x and z gives sprite 1, mixed parity gives sprite 2. (0,0) and (1,1)
			// get sprite 1, while (1,0) gets sprite 2. A negative odd coordinate yields -1 from %,
			// which also counts as odd.
			if (tilePos [i].x % 2 == 0) {
				if (tilePos [i].z % 2 == 0) {
					MS.GetIMG ().sprite = StartTileSprite1;
				} else {
					MS.GetIMG ().sprite = StartTileSprite2;
				}
			} else if (tilePos [i].z % 2 == 0) {
				MS.GetIMG ().sprite = StartTileSprite2;
			} else {
				MS.GetIMG ().sprite = StartTileSprite1;
			}
		}
	}

	void SetTeleport(XmlDocument xmldoc) {
		string node = "Tiles/Tile/Teleport";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		// LinkPos entries pair with ThisPos entries by index, so the i-th teleport links to the
		// i-th LinkPos cell.
		Vector3[] linkPos = GetArrPos (xmldoc, node, true);
		if (linkPos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Tile;
			MS.tile = TileType.Teleport;
			MS.GetIMG ().sprite = ChackTag (sprite [i]);

			// Board coordinates are shifted by half the ladder grid to index TC.tiles, as
			// MapSetting registers its cell. For example, x = -4 gives index 0 on 9 columns.
			int x = (int)(linkPos [i].x + TC.tiles.Length / 2);
			int z = (int)(linkPos [i].z + TC.tiles [0].tile.Length / 2);

			// An index outside TC.tiles after the shift throws, so link coordinates must lie on
			// the grid.
			MS.SetLink (TC.tiles [x].tile [z]);
		}
	}

	void SetMovingWalk(XmlDocument xmldoc) {
		string node = "Tiles/Tile/MovingWalk";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		// MoveSpeed and MoveVector pair with positions by index. SetSpeed takes the speed, and FV
		// holds the direction decoded by GetFourVecter.
		float[] Speed = GetfloatArrAttribute (xmldoc, node, "MoveSpeed");
		if (Speed == null) {
			return;
		}

		string[] MoveVec = GetstringArrAttribute (xmldoc, node, "MoveVector");
		if (MoveVec == null) {
			return;
		}

		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Tile;
			MS.tile = TileType.MovingWalk;
			MS.GetIMG ().sprite = ChackTag (sprite [i]);

			MS.SetSpeed (Speed [i]);

			MS.FV = GetFourVecter (MoveVec [i]);
		}
	}

	void SetBroken(XmlDocument xmldoc) {
		string node = "Tiles/Tile/Broken";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		// Broken tiles set only type and sprite; Ground below follows the same pattern with its
		// own TileType.
		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Tile;
			MS.tile = TileType.BrokenTile;
			MS.GetIMG ().sprite = ChackTag (sprite [i]);
		}
	}

	void SetGround(XmlDocument xmldoc) {
		string node = "Tiles/Tile/Ground";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Tile;
			MS.tile = TileType.Ground;
			MS.GetIMG ().sprite = ChackTag (sprite [i]);
		}
	}

	void SetLadder(XmlDocument xmldoc) {
		string node = "Tiles/Tile/LadderGame";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		string[] LadderType = GetstringArrAttribute (xmldoc, node, "LadderType");
		if (LadderType == null) {
			return;
		}

		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Tile;
			MS.tile = TileType.LadderTile;
			MS.GetIMG ().sprite = ChackTag (sprite [i]);

			// The label is decoded by LadderTile, so a misspelled label becomes DOWN.
			MS.LadderEnum = LadderTile (LadderType [i]);
		}
	}

	void SetCannon(XmlDocument xmldoc) {
		string node = "Tiles/Trap/Cannon";

		Vector3[] tilePos = GetArrPos (xmldoc, node, false);
		if (tilePos == null) {
			return;
		}

		Vector3[] linkPos = GetArrPos (xmldoc, node, true);
		if (linkPos == null) {
			return;
		}

		string[] sprite = GetstringArrAttribute (xmldoc, node, "Sprite");
		if (sprite == null) {
			return;
		}

		float[] BulletSpeed = GetfloatArrAttribute (xmldoc, node, "BulletSpeed");
		if (BulletSpeed == null) {
			return;
		}

		float[] ShotTime = GetfloatArrAttribute (xmldoc, node, "ShotTime");
		if (ShotTime == null) {
			return;
		}

		string[] cannonState = GetstringArrAttribute (xmldoc, node, "CannonState");
		if (cannonState == null) {
			return;
		}

		// Speed goes to SetSpeed and the firing interval to SetTimeValue. CannonState is read as a
		// direction, and the linked cell comes from the i-th LinkPos.
		for (int i = 0; i < tilePos.Length; i++) {
			MS = GetMaping (tilePos [i]);

			MS.MT = MapType.Trap;
			MS.trap = TrapType.Cannon;
			MS.GetIMG ().sprite = ChackTag (sprite [i]);

			MS.SetSpeed (BulletSpeed [i]);
			MS.SetTimeValue (ShotTime [i]);

			MS.FV = GetFourVecter (cannonState [i]);

			// The same shift, from the linked cell's coordinates.
			int x = (int)(linkPos [i].x + TC.tiles.Length / 2);
			int z = (int)(linkPos [i].z + TC.tiles [0].tile.Length / 2);

			MS.SetLink (TC.tiles [x].tile [z]);
		}
	}

	/// <summary>
	/// Single-position form of GetArrPos that reads only the first PosX, PosY and PosZ. It has no
	/// empty check, so a missing node throws when InnerText is read.
	/// </summary>
	Vector3 GetPos(XmlDocument xmldoc, string Node, bool linkFalg) {
		Vector3 pos;
		XmlNodeList xnList;

		if (!linkFalg) {
			xnList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosX");
			XmlNodeList xnList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosY");
			XmlNodeList xnList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosZ");

			pos = new Vector3(float.Parse(xnList[0].InnerText, CultureInfo.InvariantCulture), float.Parse(xnList2[0].InnerText, CultureInfo.InvariantCulture), float.Parse(xnList3[0].InnerText, CultureInfo.InvariantCulture));
		} else {
			xnList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosX");
			XmlNodeList xnList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosY");
			XmlNodeList xnList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosZ");

			pos = new Vector3(float.Parse(xnList[0].InnerText, CultureInfo.InvariantCulture), float.Parse(xnList2[0].InnerText, CultureInfo.InvariantCulture), float.Parse(xnList3[0].InnerText, CultureInfo.InvariantCulture));
		}

		return pos;
	}

	/// <summary>
	/// The linkFalg flag selects ThisPos or LinkPos under the given node. Every matching node in
	/// the document contributes one entry, in document order.
	/// </summary>
	Vector3[] GetArrPos(XmlDocument xmldoc, string Node, bool linkFalg) {
		Vector3[] pos;
		XmlNodeList xnList;

		if (!linkFalg) {
			xnList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosX");
			XmlNodeList xnList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosY");
			XmlNodeList xnList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/ThisPos/PosZ");

			// XmlNodeList's indexer returns null past the end, so this detects an empty list. The
			// result length follows PosX, and PosY and PosZ must hold at least as many entries.
			if (xnList [0] == null) {
				return null;
			}

			pos = new Vector3[xnList.Count];

			for (int i = 0; i < xnList.Count; i++) {
				// The data is read with the invariant culture's decimal point, whatever the locale.
				pos [i] = new Vector3 (float.Parse (xnList [i].InnerText, CultureInfo.InvariantCulture), float.Parse (xnList2 [i].InnerText, CultureInfo.InvariantCulture), float.Parse (xnList3 [i].InnerText, CultureInfo.InvariantCulture));
			}
		} else {
			xnList = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosX");
			XmlNodeList xnList2 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosY");
			XmlNodeList xnList3 = xmldoc.SelectNodes("/FlipFlip/" + Node + "/LinkPos/PosZ");

			if (xnList [0] == null) {
				return null;
			}

			pos = new Vector3[xnList.Count];

			for (int i = 0; i < xnList.Count; i++) {
				pos [i] = new Vector3 (float.Parse (xnList [i].InnerText, CultureInfo.InvariantCulture), float.Parse (xnList2 [i].InnerText, CultureInfo.InvariantCulture), float.Parse (xnList3 [i].InnerText, CultureInfo.InvariantCulture));
			}
		}

		return pos;
	}

	/// <summary>
	/// Reads the element named Attribute under the node path, not an XML attribute. A missing
	/// element returns the sentinel -100, and int.Parse uses the current culture.
	/// </summary>
	int GetintAttribute(XmlDocument xmldoc, string Node, string Attribute) {
		int ReAttribute;

		XmlNodeList xnList = xmldoc.SelectNodes ("/FlipFlip/" + Node + "/" + Attribute);

		if (xnList [0] != null) {
			ReAttribute = int.Parse (xnList[0].InnerText);
			return ReAttribute;
		}

		return -100;
	}

	/// <summary>
	/// Null when no element matches; otherwise one int for each matching element, in document
	/// order.
	/// </summary>
	int[] GetintArrAttribute(XmlDocument xmldoc, string Node, string Attribute) {
		int[] ReAttribute;

		XmlNodeList xnList = xmldoc.SelectNodes ("/FlipFlip/" + Node + "/" + Attribute);

		if (xnList [0] != null) {
			ReAttribute = new int[xnList.Count];
			for (int i = 0; i < xnList.Count; i++) {
				ReAttribute [i] = int.Parse (xnList [i].InnerText);
			}
			return ReAttribute;
		}

		return null;
	}

	/// <summary>
	/// Missing element gives -100.0f; the value is parsed with the invariant culture like the other
	/// float readers.
	/// </summary>
	float GetfloatAttribute(XmlDocument xmldoc, string Node, string Attribute) {
		float ReAttribute;

		XmlNodeList xnList = xmldoc.SelectNodes ("/FlipFlip/" + Node + "/" + Attribute);

		if (xnList [0] != null) {
			ReAttribute = float.Parse (xnList[0].InnerText, CultureInfo.InvariantCulture);
			return ReAttribute;
		}

		return -100.0f;
	}

	float[] GetfloatArrAttribute(XmlDocument xmldoc, string Node, string Attribute) {
		float[] ReAttribute;

		XmlNodeList xnList = xmldoc.SelectNodes ("/FlipFlip/" + Node + "/" + Attribute);

		if (xnList [0] != null) {
			ReAttribute = new float[xnList.Count];
			for (int i = 0; i < xnList.Count; i++) {
				ReAttribute [i] = float.Parse (xnList [i].InnerText, CultureInfo.InvariantCulture);
			}
			return ReAttribute;
		}

		return null;
	}

	/// <summary>
	/// A missing element gives string.Empty rather than null.
	/// </summary>
	string GetstringAttribute(XmlDocument xmldoc, string Node, string Attribute) {
		string ReAttribute;

		XmlNodeList xnList = xmldoc.SelectNodes ("/FlipFlip/" + Node + "/" + Attribute);

		if (xnList [0] != null) {
			ReAttribute = xnList[0].InnerText.ToString();
			return ReAttribute;
		}

		return string.Empty;
	}

	/// <summary>
	/// Null when no element matches, which is what the section methods test to skip a section.
	/// </summary>
	string[] GetstringArrAttribute(XmlDocument xmldoc, string Node, string Attribute) {
		string[] ReAttribute;

		XmlNodeList xnList = xmldoc.SelectNodes ("/FlipFlip/" + Node + "/" + Attribute);

		if (xnList [0] != null) {
			ReAttribute = new string[xnList.Count];
			for (int i = 0; i < xnList.Count; i++) {
				ReAttribute [i] = xnList [i].InnerText.ToString ();
			}
			return ReAttribute;
		}

		return null;
	}
}
