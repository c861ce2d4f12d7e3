/*
 * Checks ResourceMgr from Lua: loading objects, avatars, effects and scenes from the bundles Boot
 * writes, the defaults given for missing assets, reuse of recovered objects, async batches with
 * their progress, and timed trimming of idle bundles and pooled objects. The last test loads scene
 * bundles whose SceneOcclusionGroup lists props. CViewManager must keep under its transform only
 * the props near the main camera or in its view, and pool the rest. EffectTests also calls Boot,
 * so these bundles serve both classes.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// ResourceMgr loads objects, bundles and scenes from placeholder bundles, with defaults, pooling
// and trimming; CViewManager streams the props of a SceneOcclusionGroup around the camera.
public class ResourceTests
{
    /// <summary>Boots with the main test script, then writes the placeholder bundles into the persistent folder.</summary>
    public static void Boot()
    {
        // bundles and pooled objects outlive scene loads: drop those of an earlier test
        CAssetBundleManager.getInstance().release();
        CResourcePool.getInstance().release();
        // The bundles are written after the game has started, into the persistent folder.
        Run.Start(MainScriptTests.Script);
        // In the bundle text '.' is the root and the other lines are children, with their
        // components after the colon. obj_tree has a child leaf with a renderer.
        Run.Bundle("obj/obj_tree", "[obj_tree]\n. : BoxCollider\nleaf : MeshRenderer");
        Run.Bundle("obj/obj_rock", "[obj_rock]\n.");
        Run.Bundle("ava/ava_hero", "[ava_hero]\n. : CAvatar\navatar : Animation");
        Run.Bundle("sce/sce_battle", "[sce_battle]");
        // One efx bundle holds both effects. efx_hit fires EFX_HIT with param boom 0.2 into its
        // 0.5 duration.
        Run.Bundle("efx/efx", @"[efx_hit]
. : FXController(duration=0.5)
call : Efx_EventCall(eventID=EFX_HIT; param=boom; delay=0.2)
[efx_word]
. : FXController(duration=1)
word : Efx_UIFloatWord(NameEffect=floatword)
word/label : UILabel");
    }


    [Fact]
    public void LuaLoadsFromBundlesGetsDefaultsForMissingAssetsAndReusesPooledObjects()
    {
        Boot();
        // tree is a global so the DestroyImmediate check below can read it.
        object[] r = Run.Lua(@"
            tree = ResourceMgr.load('obj_tree')
            local gone = ResourceMgr.checkObjectExist(nil)
            local hero, ghost = ResourceMgr.loadAvatar('ava_hero'), ResourceMgr.loadAvatar('ava_ghost')
            local other = ResourceMgr.load('obj_tree')
            ResourceMgr.recoverObject(tree)
            local again = ResourceMgr.load('obj_tree')
            return tree.name, tree.transform:Find('leaf') ~= nil, tree.transform.parent.name, gone, ResourceMgr.checkObjectExist(tree),
                hero:GetComponent('CAvatar') ~= nil, ghost:GetComponent('CAvatar').avatar.name, ResourceMgr.load('hud').name,
                ResourceMgr.load('efx_gone'):GetComponent('FXController') ~= nil, ResourceMgr.load('obj_gone'),
                other ~= tree, again == tree, again.activeSelf");
        // Expected, in order: tree sits under CRoot; nil does not exist; a missing avatar is
        // replaced by one whose CAvatar has a child named avatar; a missing effect is replaced by
        // one with an FXController; a missing plain object gives nil; a second load while tree is
        // out gives a new object; a load after recovery gives tree back, active.
        Assert.Equal(new object[] { "obj_tree", true, "CRoot", false, true, true, "avatar", "hud", true, null, true, true, true }, r);

        // Destroying the object outside ResourceMgr makes checkObjectExist report false.
        Object.DestroyImmediate((GameObject)Run.Lua("return tree")[0]);
        r = Run.Lua("return ResourceMgr.checkObjectExist(tree), pcall(ResourceMgr.load, 5)");
        Assert.Equal(false, r[0]);
        Assert.Equal(false, r[1]);
        // A number in place of a name raises 'param 1 is nil', which pcall catches.
        Assert.Contains("param 1 is nil", (string)r[2]);
    }

    [Fact]
    public void AnAsyncBatchCallsEachLoadReportsProgressThenCallsTheEndPoint()
    {
        Boot();
        Run.Lua(@"
            got = {}
            local function cb(info) got[#got + 1] = info.name .. '=' .. info.data.name end
            rock = ResourceMgr.load('obj_rock')
            ResourceMgr.recoverObject(rock)
            ResourceMgr.loadAsyn('obj_rock', function(info) pooled = info.data == rock end)
            ResourceMgr.loadAsyn('obj_tree', cb)
            ResourceMgr.loadAsyn('ava_hero', cb)
            ResourceMgr.loadAsyn('nothing', cb)
            ResourceMgr.setAsynEndPoint(function(p) got[#got + 1] = 'end ' .. tostring(p) end)");
        // The pooled rock reaches its callback at once, before any frame, and is the same object
        // recovered above.
        Assert.Equal(true, Run.Lua("return pooled")[0]);
        var progress = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 10; i++)
        {
            // Progress is sampled before each of the ten frames.
            progress.Add(CAssetBundleManager.getInstance().getGlobalProgress());
            Run.Frames(1);
        }
        // Callbacks come in request order. The missing name still gets one, with data named after
        // it, and the end point runs last with a nil argument.
        Assert.Equal("obj_tree=obj_tree ava_hero=ava_hero nothing=nothing end nil", Run.Lua("return table.concat(got, ' ')")[0]);
        // Three bundle loads step progress in thirds: 0, 0.33, 0.67 and 1 once rounded, with
        // duplicates removed in first-seen order.
        Assert.Equal(new[] { 0, 0.33, 0.67, 1 }, progress.Select(p => System.Math.Round(p, 2)).Distinct());
    }

    [Fact]
    public void BundlesLoadByNameAndIdleOnesAndPooledObjectsAreTrimmed()
    {
        Boot();
        // loadAssetBundle('efx_hit') returns the bundle that holds that asset, named efx.
        object[] r = Run.Lua(@"
            ResourceMgr.loadAssetBundleAsyn('obj_tree', function(b) tree = b end)
            ResourceMgr.loadAssetBundleAsyn('obj_tree', function(b) tree2 = b end)
            local efx = ResourceMgr.loadAssetBundle('efx_hit')
            local hit = ResourceMgr.load('efx_hit')
            return efx.name, hit.transform:Find('call') ~= nil");
        Assert.Equal(new object[] { "efx.assetbundle", true }, r);
        // the same bundle asked for twice before it arrives: both callbacks get it
        Run.Until(() => Run.Lua("return tree and tree2")[0] != null);
        Assert.Equal(new object[] { true, true }, Run.Lua("return tree:Contains('obj_tree'), tree2 == tree"));

        // Four rocks are taken out at once and then all four go back to the pool. The 0.1 tick
        // rates start the trimming.
        Run.Lua(@"
            local rocks = {}
            for i = 1, 4 do rocks[i] = ResourceMgr.load('obj_rock') end
            for i = 1, 4 do ResourceMgr.recoverObject(rocks[i]) end
            ResourceMgr.setBundleGCTickRate(0.1)
            ResourceMgr.setPoolGCTickRate(0.1)");
        // The bundle and pool lists are text dumps, so they are checked by substring.
        Assert.Contains("obj_rock > 2", CAssetBundleManager.get_ab_list_info());
        Assert.Contains("obj_rock<4>", CResourcePool.logGarbagebagMember);
        Run.Frames(8);
        // After 8 frames the pool holds 2 of the 4 rocks.
        Assert.Contains("obj_rock<2>", CResourcePool.logGarbagebagMember);
        Run.Frames(20);
        // After 20 more frames no rock is pooled and the obj_rock bundle is unloaded, while the
        // efx bundle is still listed.
        Assert.DoesNotContain("obj_rock", CAssetBundleManager.get_ab_list_info());
        Assert.DoesNotContain("obj_rock", CResourcePool.logGarbagebagMember);
        Assert.Contains("efx", CAssetBundleManager.get_ab_list_info());
    }

    [Fact]
    public void LuaGoesBackToTheStartLoadsASceneFromItsBundleAndAnUnknownOneIsRefused()
    {
        Boot();
        // Going back to the start runs init again, so a second 'init ran' marks the restart.
        Run.Lua("ResourceMgr.backToStartView()");
        Run.Until(() => Run.Log.FindAll(l => l == "init ran").Count == 2);
        // the player's scene table holds the game's scenes; this one stands for a scene bundle's scene
        Run.Lua("ResourceMgr.loadLevelAsyn('sce_battle', function(p) loaded = ResourceMgr.getLevelProgress() end)");
        // The callback sets loaded, so waiting on it waits for the load to finish.
        Run.Until(() => Run.Lua("return loaded")[0] != null);
        Assert.Equal("sce_battle", SceneManager.GetActiveScene().name);
        // getLevelProgress reads 1 inside the callback.
        Assert.Equal(1.0, Run.Lua("return loaded")[0]);
        Assert.Contains("sce_battle", CAssetBundleManager.get_ab_list_info());

        Run.Lua("ResourceMgr.loadLevelAsyn('sce_nowhere', function() refused = true end)");
        Run.Frames(3);
        // An unknown scene name leaves the active scene as it was.
        Assert.Equal("sce_battle", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ASceneBundlesPropsNearOrInViewOfItsCameraAreLoadedAndTheOthersPooled()
    {
        Boot();
        // the scene's own camera and its baked prop list: a tree in the rectangle around the camera, a rock ahead
        // in the view cone, a box far away
        Run.Bundle("sce/sce_props", @"[sce_props]
camera : Camera(tag=MainCamera)
. : SceneOcclusionGroup(m_lstViewObject=[{objectName=obj_tree; vp_position=(1, 0, -8); vp_scale=(0.5, 0.5, 0.5); vp_center=(1, 0, -8)}, {objectName=obj_rock; vp_position=(0, 0, 30); vp_scale=(1, 1, 1); vp_center=(0, 0, 30); vp_down=(-0.5, 0, 30.5)}, {objectName=obj_box; vp_position=(0, 0, 200); vp_scale=(1, 1, 1); vp_center=(0, 0, 200)}])");
        Run.Bundle("obj/obj_box", "[obj_box]\n.");
        // Loading sce_props makes its own camera Camera.main.
        Run.Lua("ResourceMgr.loadLevelAsyn('sce_props', function() end)");
        Run.Until(() => SceneManager.GetActiveScene().name == "sce_props");
        Assert.Equal("camera", Camera.main.name);
        // Ten frames at update rate 2 are given for the props to appear.
        Run.Lua("CViewManager.getInstance():setUpdateRate(2)");
        Run.Frames(10);
        Transform view = CViewManager.getInstance().transform;
        // The tree takes its baked position and scale.
        Assert.Equal(new Vector3(1, 0, -8), view.Find("obj_tree").position);
        Assert.Equal(Vector3.one * 0.5f, view.Find("obj_tree").localScale);
        Assert.NotNull(view.Find("obj_rock"));
        // The box at z 200 is neither near the camera nor in its view.
        Assert.Null(view.Find("obj_box"));
        GameObject tree = view.Find("obj_tree").gameObject;

        // At z 205 only the box is near. The tree goes to the pool, counted once.
        Camera.main.transform.position = new Vector3(0, 0, 205);
        Run.Frames(4);
        Assert.Equal("obj_box", view.GetChild(0).name);
        Assert.Equal(1, view.childCount);
        Assert.Contains("obj_tree<1>", CResourcePool.logGarbagebagMember);
        Camera.main.transform.position = Vector3.zero;
        Run.Frames(10);
        // Back at the origin the tree comes out of the pool as the same object.
        Assert.Same(tree, view.Find("obj_tree").gameObject);
        // A string passed as the rate raises an error.
        Assert.Equal(false, Run.Lua("return pcall(CViewManager.setUpdateRate, CViewManager.getInstance(), 'x')")[0]);

        // a second scene with its own camera: its props stream around that camera, the first scene's are pooled
        Run.Bundle("sce/sce_port", @"[sce_port]
camera : Camera(tag=MainCamera), Transform(position=(300, 2, 0))
. : SceneOcclusionGroup(m_lstViewObject=[{objectName=obj_crate; vp_position=(300, 0, -5); vp_scale=(1, 1, 1); vp_center=(300, 0, -5)}, {objectName=obj_tree; vp_position=(1, 0, -8); vp_scale=(1, 1, 1); vp_center=(1, 0, -8)}])");
        Run.Bundle("obj/obj_crate", "[obj_crate]\n.");
        Run.Lua("ResourceMgr.loadLevelAsyn('sce_port', function() end)");
        Run.Until(() => SceneManager.GetActiveScene().name == "sce_port");
        Run.Frames(4);
        // The crate near the new camera at x 300 appears, and the tree at x 1 does not.
        Assert.NotNull(view.Find("obj_crate"));
        Assert.Null(view.Find("obj_tree"));

        // a baked footprint keeps the offset of a mesh on a child of the prop
        GameObject props = new GameObject("props"), prop = new GameObject("prop"), part = new GameObject("part");
        prop.transform.parent = props.transform;
        prop.transform.position = new Vector3(10, 0, 0);
        part.transform.parent = prop.transform;
        part.transform.localPosition = new Vector3(5, 0, 0);
        part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-1, 0, -1), new Vector3(1, 0, 1) } };
        CViewManager.GenerateViewObjectList(props.transform);
        BaseViewObject node = props.GetComponent<SceneOcclusionGroup>().m_lstViewObject[0];
        // The footprint runs from 15 - 1 = 14 to 15 + 1 = 16 on x and from -1 to 1 on z.
        Assert.Equal(new[] { new Vector3(14, 0, -1), new Vector3(16, 0, 1) }, new[] { node.vp_left, node.vp_right });
    }
}
