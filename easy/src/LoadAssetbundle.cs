/*
 * Loads two asset bundles from inside the Android package through Unity's download cache and
 * applies an atlas from each to a sprite: an NGUI atlas to aa and a tk2d sprite collection to bb.
 * Start launches both coroutines together, and they share the single assetBundle field. Each one
 * assigns the field only after its download finishes, then loads its atlas and unloads the bundle
 * with no yield in between, so the other coroutine never sees a half-used bundle.
 */
using System.Collections;
using UnityEngine;

public class LoadAssetbundle : MonoBehaviour {

    private string NGUIpath,TKpath;
    
    public UISprite aa;
    public tk2dSprite bb;

    private AssetBundle assetBundle;

    void Awake()
    {
        NGUIpath = "jar:file://" + Application.dataPath + "!/assets/AtlasTestAssetBundle2.unity3d";
        TKpath = "jar:file://" + Application.dataPath + "!/assets/TKAtlasBundle.unity3d";
    }

    void Start () {
        StartCoroutine(NGUILoadBundle());
        StartCoroutine(TKLoadBundle());
    }

    private void SetNGUIAtlas(string AtlasName,string SpriteName)
    {
        // The bundle holds the atlas as a prefab, and the sprite takes the UIAtlas component found
        // on it.
        var bundle = this.assetBundle.Load(AtlasName) as GameObject; //Sprite 이미지들을 포함한 Atlas Prefab을 가져오는 코드

        aa.atlas = bundle.GetComponent<UIAtlas>();


        aa.spriteName = SpriteName;
    }

    private void SetTKAtlas(string AtlasName, string SpriteName)
    {
        var bundle = this.assetBundle.Load(AtlasName) as GameObject;

        bb.Collection = bundle.GetComponent<tk2dSpriteCollectionData>();

        bb.SetSprite(SpriteName);

    }

    private void DelBundle()
    {
        // Atlas에 외부 적인 Sprite 들이 존재했다면 그들도 함께 삭제되기 때문에.
        // true / false를 확실히 구분해줘야한다. 진짜 파괴 / 타겟만 없어짐
        // true로 해줫을때, 외부에서 가져온 Image들은 부셔버림.

        // false로 함으써, 번들안에 있는 내용을 시트로 가능하게했음.
        assetBundle.Unload(false);

    }

    private IEnumerator NGUILoadBundle()
    {
        while (!Caching.ready) //캐시가 준비될때까지 대기
            yield return null;

        // Version 0 is part of the cache key, so once the bundle is cached at this path it is read
        // from the cache rather than fetched again.
        using (var www = WWW.LoadFromCacheOrDownload(NGUIpath, 0)) //데이터를 WWW형태로 다운로드 하고 캐시시스템에 넣습니다
        {
            yield return www;
            if (www.error != null)
                Debug.Log(www.error);
            else
            {

                this.assetBundle = www.assetBundle; //에셋번들을 가져옴

                SetNGUIAtlas("AlbumalAtlas", "desert_01");
                // This must come after SetNGUIAtlas because loading from an unloaded bundle fails.
                // Unload(false) keeps the atlas that was already assigned.
                DelBundle();
            }
        }
    }
    private IEnumerator TKLoadBundle()
    {
        while (!Caching.ready) //캐시가 준비될때까지 대기
            yield return null;

        using (var www = WWW.LoadFromCacheOrDownload(TKpath, 0)) //데이터를 WWW형태로 다운로드 하고 캐시시스템에 넣습니다
        {
            yield return www;
            if (www.error != null)
                Debug.Log(www.error);
            else
            {

                this.assetBundle = www.assetBundle; //에셋번들을 가져옴


                SetTKAtlas("Theme1_Atlas", "Land_NonNatural2_house2");
                DelBundle();
            }

        }
    }
}
