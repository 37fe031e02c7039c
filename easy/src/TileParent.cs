using UnityEngine;

public class TileParent : MonoBehaviour
{   
    // 타일의 자식인 Object
    public GameObject Child;
    // 자식의 픽스 스프라이트
    public tk2dSprite ChildSprite;
    // 타일자식의 Animator
    public AniMatorController AC;

    // 파리미터 테마별로 Atlas Element
    public tk2dSpriteCollectionData[] Atlas;
    public GameObject[] Prefab;
    
    // 타일의 자식게임오브젝트
    public GameObject GetChild()
    {
        return Child;
    }

    // 테마를 기준으로 타일의 스프라이트를 알맞게 변경
    public tk2dSprite GetSprite(int theme)
    {
        // The theme must be a valid index into Atlas.
        ChildSprite.Collection = Atlas[theme];
        return ChildSprite;
    }

    public GameObject GetPrefab(int i)
    {
        return Prefab[i];
    }

    // 타일자식의 Animator 얻기
    public AniMatorController GetAnimCtrl()
    {
        return AC;
    }
}
