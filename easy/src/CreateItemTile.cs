/*
 * Spawns items on a tile on a timer while the game is playing. After FirstTime the first item
 * appears. Each later spawn happens once the running time passes CreateTime, and the clock then
 * goes back to FirstTime. Each spawned item gets the delete time passed to SetStart.
 */
using UnityEngine;

public class CreateItemTile : MonoBehaviour {
	//아이템들
	public GameObject Item1, Item2;
	
	private GameObject temp;
	
	private GameController GC;
	private TileParent TP;
	private AniMatorController AC;
	
	private bool FirstFlag;
	
	private float tempTime;
	
	//아이템 생성 시간
	public float FirstTime;
	public float CreateTime;
	public float DleleteTime;
	
	private float ItemDleTime;
	
	private void SetStart () {
		GC = StaticGameInfor.GC;
		TP = gameObject.GetComponent<TileParent>();
	}
	
	public void SetStart(int theme, GameObject item1, GameObject item2, float firtime, float cretime, float dletime) {
		SetStart();
		Item1 = item1;
		Item2 = item2;
		
		AC = TP.GetAnimCtrl();
		AC.SetAnimator();
		AC.SetTheme1Anim(theme);
		AC.SetClipName("CreateItem");
		AC.AnimPlay();
		
		FirstTime = firtime;
		// Times are stored cumulatively. For example, firtime 2, dletime 3 and cretime 4 give
		// FirstTime 2, DleleteTime 5 and CreateTime 9.
		DleleteTime = dletime + FirstTime;
		CreateTime = cretime + DleleteTime;
		tempTime = 0;
		ItemDleTime = dletime;
	}
	
	// Update is called once per frame
	void Update () {
		if(GC.GS == GameState.GamePlaying){
			if(tempTime > FirstTime){
				if(!FirstFlag){
					Itemchoice();
					FirstFlag = true;
				}
				if(tempTime > DleleteTime && tempTime > CreateTime){
					Itemchoice();
					// Resetting to FirstTime instead of 0 spaces later spawns CreateTime −
					// FirstTime apart, which is 7 seconds in the example.
					tempTime = FirstTime;
				}
			}
			tempTime += Time.deltaTime;
		}
	}
	
	void Itemchoice(){
		//두번재 아이템만 생성
		if(Item1 == null && Item2 != null){
			ItemInstantiate(Item2);
		}else if(Item1 != null && Item2 == null){//첫번재 아이템만 생성
			ItemInstantiate(Item1);
		}else if(Item1 != null && Item2 != null){//랜덤으로 아이템 생성
			int temp = Random.Range(0,2);
			
			if(temp == 0){
				ItemInstantiate(Item1);
			}else{
				ItemInstantiate(Item2);
			}
		}
	}
	
	void ItemInstantiate(GameObject Item){
		temp = (GameObject)Instantiate(Item, transform.position, Quaternion.identity);
		// The item prefab must carry a DeleteItem component.
		temp.GetComponent<DeleteItem>().SetTime(ItemDleTime);
	}
}
