using UnityEngine;

/// <summary>
/// "Alpha" marks an empty slot in Item; every slot starts and resets to that value.
/// </summary>
public class ItemSlot : MonoBehaviour {
	
	public LablePrint LB;
	public string[] Item;
	public ItemCall[] ItemCall;

	public bool SetItem(bool flag, string ItemName, int val)
	{
		// Unselected item: take the first "Alpha" slot; with every slot full, nothing changes and
		// false is returned.
		if(!flag)
		{
			for (int i = 0; i < Item.Length; i++)
			{
				LB.SetItemEx(ItemName);
				if(Item[i].Equals("Alpha"))
				{
					Item[i] = ItemName;
					SetFoodLB(flag, val);
					return true;			
				}
			}			
		}
		else
		{
			// Selected item: clear the first slot holding this sprite name; if the same name is in
			// two slots, only the first is cleared.
			for (int i = 0; i < Item.Length; i++)
			{
				LB.SetItemEx(string.Empty);
				if(Item[i].Equals(ItemName))
				{
					Item[i] = "Alpha";
					SetFoodLB(flag, val);
					return true;
				}
			}
		}
		return false;
	}
	public void SetFoodLB(bool flag,int val)
	{
		LB.UpdateRemainderFish(flag, val);
	}

	public void ReSet()
	{
		for (int i = 0; i < ItemCall.Length; i++)
		{
			ItemCall[i].SetChoiceFlag(false);
		}
		for (int i = 0; i < Item.Length; i++)
		{
			Item[i] = "Alpha";
		}
	}

	public void SetSelectItem()
	{
		StaticGameInfor.ItemName = new string[Item.Length];
		// A copy, so later ReSet calls leave StaticGameInfor.ItemName as chosen.
		Item.CopyTo(StaticGameInfor.ItemName, 0);
	}
}
