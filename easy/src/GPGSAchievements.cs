/*
 * Reports Google Play Games achievements: a caller passes a short key such as "Win50" or
 * "Attend10", UnLockAchievement maps it to an achievement id string, and Achievment sends that id
 * to the active social platform. Each call is one report. The only state kept between calls is the
 * last chosen id in IDText.
 */
using UnityEngine;

public class GPGSAchievements : MonoBehaviour
{
    /// <summary>
    /// Id chosen by the last matched case. It is read right after the switch.
    /// </summary>
    private string IDText;

    
    /// <summary>
    /// Public entry point that other game code calls with one key per achievement. Keys must match
    /// the case labels exactly, including letter case.
    /// </summary>
    public void UnLockAchievement(string achi)
    {
        switch (achi)
        {
            //게임플레이시간

        case "Gameplay100":
                // Each case only stores the id text and breaks. The report is sent once, after the
                // switch.
                IDText = "ACHIEVEMENT_ID_GAMEPLAY100";
            break;

        case "Gameplay200":
                IDText = "ACHIEVEMENT_ID_GAMEPLAY200";
            break;

        case "Gameplay300":
                IDText = "ACHIEVEMENT_ID_GAMEPLAY300";
            break;

        case "Gameplay400":
                IDText = "ACHIEVEMENT_ID_GAMEPLAY400";
            break;

        case "Gameplay500":
            IDText = "ACHIEVEMENT_ID_GAMEPLAY500";
            break;

            //별모으기
            
        case "Star120":
            IDText = "ACHIEVEMENT_ID_STAR120";
            break;


        case "Star240":
            IDText = "ACHIEVEMENT_ID_STAR240";
            break;


        case "Star360":
            IDText = "ACHIEVEMENT_ID_STAR360";
            break;

            //클리어횟수

        case "Win20":
                IDText = "ACHIEVEMENT_ID_WIN20";
            break;


        case "Win50":
            IDText = "ACHIEVEMENT_ID_WIN50";
            break;
         

        case "Win100":
            IDText = "ACHIEVEMENT_ID_WIN100";
            break;


            //패배 

            case "Loss50":
           IDText = "ACHIEVEMENT_ID_LOSS50";
            break;

            case "Loss100":
           IDText = "ACHIEVEMENT_ID_LOSS100";
            break;

            case "Loss200":
           IDText = "ACHIEVEMENT_ID_LOSS200";
            break;

            //아이템 승리

            case "WinItem20":
                IDText = "ACHIEVEMENT_ID_WINITEM20";
                break;


            case "WinItem50":
                IDText = "ACHIEVEMENT_ID_WINITEM50";
                break;

            //4그림퍼즐모두클리어
            case "Complete4puzzle":
                IDText = "ACHIEVEMENT_ID_COMPLETE4PUZZLE";
                break;

            //8그림퍼즐모두클리어
            case "Complete8puzzle":
                IDText = "ACHIEVEMENT_ID_COMPLETE8PUZZLE";
                break;

            //보스승리

            case "WinBoss10":
                IDText = "ACHIEVEMENT_ID_WINBOSS10";
                break;

            case "WinBoss25":
                IDText = "ACHIEVEMENT_ID_WINBOSS25";
                break;

            case "WinBoss50":
                IDText = "ACHIEVEMENT_ID_WINBOSS50";
                break;

            //출석체크

            case "Attend10":
                IDText = "ACHIEVEMENT_ID_ATTEND10";
                break;

            case "Attend30":
                IDText = "ACHIEVEMENT_ID_ATTEND30";
                break;

            case "Attend50":
                IDText = "ACHIEVEMENT_ID_ATTEND50";
                break;

            case "Attend100":
                IDText = "ACHIEVEMENT_ID_ATTEND100";
                break;

            // Kobe, Concon and Kano are separate keys. KobeConconKano below is its own key,
            // reported only when a caller passes it, and is not derived from the three.
            case "Kobe":
            IDText = "ACHIEVEMENT_ID_KOBE";
              break;

            //콘콘 첫구매

            case "Concon":
                IDText = "ACHIEVEMENT_ID_CONCON";
                break;

            case "Kano":
                IDText = "ACHIEVEMENT_ID_KANO";
                break;

            //3캐릭터 구매

            case "KobeConconKano":
                IDText = "ACHIEVEMENT_ID_KOBECONCONKANO";
                break;

            //4그림퍼즐모두클리어

            case "4picturesForestworld":
                // The three 4pictures keys are reported apart from Complete4puzzle above. Each is
                // sent only when its own key is passed.
                IDText = "ACHIEVEMENT_ID_4PICTURESFORESTWORLD";
                break;

            //4그림퍼즐모두클리어

            case "4picturesSandHill":
                IDText = "ACHIEVEMENT_ID_4PICTURESSANDHILL";
                break;

            //4그림퍼즐모두클리어

            case "4picturesValleyofFire":
                IDText = "ACHIEVEMENT_ID_4PICTURESVALLEYOFFIRE";
                break;

            //테마언락

            case "UnlockForestworld":
                // Theme unlock and theme boss keys follow the same three theme names as the
                // 4pictures keys.
                IDText = "ACHIEVEMENT_ID_UNLOCKFORESTWORLD";
                break;

           

            case "UnlockSandHill":
                IDText = "ACHIEVEMENT_ID_UNLOCKSANDHILL";
                break;

            

            case "UnlockValleyofFire":
                IDText = "ACHIEVEMENT_ID_UNLOCKVALLEYOFFIRE";
                break;

            //테마보스클리어

            case "ClearbossForestworld":
                IDText = "ACHIEVEMENT_ID_CLEARBOSSFORESTWORLD";
                break;

            

            case "ClearbossSandHill":
                IDText = "ACHIEVEMENT_ID_CLEARBOSSSANDHILL";
                break;



            case "ClearbossValleyofFire":
                IDText = "ACHIEVEMENT_ID_CLEARBOSSVALLEYOFFIRE";
                break;

            //최고등급달성

            case "Levelupseedgrade":
            IDText = "ACHIEVEMENT_ID_LEVELUPSEEDGRADE";
            break;

            //스테이지클리어

            case "Clear1Bossstage":
                IDText = "ACHIEVEMENT_ID_CLEAR1BOSSSTAGE";
            break;

            default:
                break;
        }

        Achievment(IDText);
    }

    /// <summary>
    /// Sends a progress of 100, which the Unity Social API treats as fully unlocked. The id is
    /// passed through exactly as it was chosen in UnLockAchievement.
    /// </summary>
    void Achievment(string AchievmentID)
    {


        // The completion callback is empty, so success or failure is neither checked nor retried.
        Social.ReportProgress(AchievmentID, 100, (bool success) => { });

    }

}
