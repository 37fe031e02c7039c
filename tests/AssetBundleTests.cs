/*
 * Checks the LoadAssetbundle loader twice: in its own scene, where the paths it builds point into
 * an Android package and nothing loads, and as a loader built by the test, with both bundle paths
 * aimed at a temporary file whose registered bundle holds an NGUI atlas and a 2D Toolkit
 * collection.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Asset bundles (LoadAssetbundle): its scene, and a loader of the test's own pointed at a bundle.
    public class AssetBundleTests
    {
        [Fact]
        public void InsideAnAndroidPackageTheLoadReportsItsError()
        {
            var play = new Play("LoadAssetbundle");
            play.Do("wait 0.2");
            string printed = string.Join("\n", play.Lines);
            Assert.Contains("jar:file://", printed);
            Assert.Contains("AtlasTestAssetBundle2.unity3d", printed);
            Assert.Contains("TKAtlasBundle.unity3d", printed);
            // With the load failing, the UISprite's atlas is never assigned.
            Assert.Null(Play.Find<UISprite>().atlas);
        }

        [Fact]
        public void ALoadedBundleReskinsBothSprites()
        {
            var play = new Play();
            var go = new GameObject("LoadAssetbundle");
            // The object is inactive while the component is added, so Awake waits until aa and bb
            // are set.
            go.SetActive(false);
            var loader = go.AddComponent<LoadAssetbundle>();
            var aa = loader.aa = new GameObject("aa").AddComponent<UISprite>();
            var bb = loader.bb = new GameObject("bb").AddComponent<tk2dSprite>();
            // GetTempFileName creates an empty file; the test supplies the content by registering
            // the bundle under that path.
            string file = Path.GetTempFileName();
            var bundle = new AssetBundle();
            var atlas = new GameObject("AlbumalAtlas").AddComponent<UIAtlas>();
            var collection = new GameObject("Theme1_Atlas").AddComponent<tk2dSpriteCollectionData>();
            bundle.Assets["AlbumalAtlas"] = atlas.gameObject;
            bundle.Assets["Theme1_Atlas"] = collection.gameObject;
            AssetBundle.Registered[file] = bundle;
            loader.gameObject.SetActive(true); // Awake builds the package paths; point them at the file
            // The paths are overwritten only after activation, since Awake builds them and would
            // replace earlier values.
            foreach (string f in new[] { "NGUIpath", "TKpath" })
                typeof(LoadAssetbundle).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loader, file);
            play.Do("wait 0.2");
            Assert.Same(atlas, aa.atlas);
            Assert.Equal("desert_01", aa.spriteName);
            Assert.Same(collection, bb.Collection);
            Assert.Equal("Land_NonNatural2_house2", bb.spriteName);
        }
    }
}
