/*
 * Applies the chosen character's perk by StaticGameInfor.CharNum: 1 adds 0.4 speed, 2 turns
 * defence on, 3 calls SetAuto, and any other number changes nothing.
 */
using UnityEngine;

public class GameCharacter : MonoBehaviour
{
    PlayerController PC;

    public void SetStart()
    {
       PC = StaticGameInfor.PC;

        switch(StaticGameInfor.CharNum)
        {
            case 0:
                break;
            case 1:
                PC.SetSpeedUPItem(0.4f);
                break;
            case 2:
                PC.SetDefence(true);
                break;
            case 3:
                PC.SetAuto();
                break;
        }
    }
}
