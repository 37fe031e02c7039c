/*
 * Shows active buffs in a row of NGUI sprites in activation order; slots without a buff get a
 * right-anchor offset of 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffList : MonoBehaviour {
    public UISprite[] BuffListArr;
    int max;
    List<string> list;

    void Start () {
        list = new List<string>();
        // The first slot's right-anchor offset is kept as the "on" value, and every slot starts at
        // 0.
        max = BuffListArr[0].rightAnchor.absolute;
        for(int i=0;i<BuffListArr.Length;i++){
            BuffListArr[i].rightAnchor.absolute = 0;
        }
    }

    void SetListAdd(string ItemName){
        list.Add (ItemName);
    }

    void SetListDelete(string ItemName){
        list.Remove (ItemName);
    }
    
    public void SetBuffListOn(string ItemName){
        // Removing before adding keeps one entry per name and moves a re-activated buff to the end
        // of the list.
        SetListDelete (ItemName);
        SetListAdd (ItemName);
        SetBuffList ();
    }
    
    public void SetBuffListOff(string ItemName){
        SetListDelete (ItemName);
        SetBuffList ();
    }

    void SetBuffList(){
        // With 3 slots and list A, B, slots 0 and 1 show A and B and slot 2 gets 0. Names beyond
        // the slot count are not shown.
        for(int i=list.Count;i>0;i--){
            if(i <= BuffListArr.Length){
                BuffListArr[i-1].rightAnchor.absolute = max;
                BuffListArr[i-1].spriteName = list[i-1];
            }
        }
        if(list.Count <= BuffListArr.Length){
            for(int i=BuffListArr.Length;i>list.Count;i--){
                BuffListArr[i-1].rightAnchor.absolute = 0;
            }
        }
    }
}
