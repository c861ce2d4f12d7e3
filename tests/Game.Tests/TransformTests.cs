/*
 * Builds root/a/b in the scene and runs a Lua function that moves, scales, rotates, reparents and
 * finds children through CTransform. It then checks the world values the function read back.
 */
using LuaInterface;
using UnityEngine;
using Xunit;

// Lua reads and sets positions, angles, scale and parent, and finds a child by path.
public class TransformTests
{
    [Fact]
    public void LuaMovesAndInspectsSceneObjects()
    {
        Run.Start(MainScriptTests.Script);
        GameObject root = new GameObject("root");
        GameObject b = new GameObject("b");
        b.transform.parent = new GameObject("a").transform;
        b.transform.parent.parent = root.transform;
        GameObject other = new GameObject("other");
        LuaFunction f = (LuaFunction)Run.Lua(@"return function(root, other)
            local b = CTransform.getChild(root, 'a/b')
            CTransform.setPos(root, 1, 2, 3)
            CTransform.setScale(root, {x = 2, y = 2, z = 2})
            CTransform.setlPos(b, {x = 1, y = 0, z = 0})
            CTransform.setlEul(b, {x = 0, y = 90, z = 0})
            local p, e, s = CTransform.getPos(b), CTransform.getEul(b), CTransform.getScale(root)
            CTransform.setParent(b, other)
            return p.x, p.y, p.z, e.y, s.x, CTransform.getChild(root, 'a/missing') == nil
        end")[0];
        object[] r = f.Call(root, other);
        // b sits at local (1, 0, 0) under root, which is at (1, 2, 3) and scaled by 2, so b's
        // world position is (3, 2, 3). The angle is rounded because it comes back as a float near
        // 90.
        Assert.Equal(new object[] { 3.0, 2.0, 3.0, 90.0, 2.0, true }, new object[] { r[0], r[1], r[2], System.Math.Round((double)r[3], 3), r[4], r[5] });
        Assert.Same(other.transform, b.transform.parent);
    }
}
