using UnityEngine;

/// <summary>
/// One selectable item button; ChoiceFlag tracks whether this item currently sits in an ItemSlot.
/// </summary>
public class ItemCall : MonoBehaviour {

	private PopUpOnOff UI;
	public ItemSlot IS;
	public UISprite Item;
	public GameObject Choice;
	public UILabel ItemValue;
	private string ItemEx;
	private bool State;
	private bool ChoiceFlag = false;

	void Awake()
	{
		UI = StaticUIInfor.UI;
	}

	void OnClick()
	{
		CallItem ();
	}

	public void SetChoiceFlag(bool flag)
	{
		Choice.SetActive(flag);
		ChoiceFlag = flag;
	}

	private void CallItem()
	{
		// ItemValue.text must parse as an int or int.Parse throws before the slot is touched; a
		// false return means no free slot, or the item is not in a slot.
		if(IS.SetItem(ChoiceFlag, Item.spriteName, int.Parse (ItemValue.text)))SetChoiceFlag(!ChoiceFlag);
		else UI.OnOKPopup("ItemErr");
	}
}
