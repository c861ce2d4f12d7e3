/*
 * Lazily creates one persistent root object on the first non-null AddChild and parents every later
 * object under it.
 */
using UnityEngine;

/**
 * 常驻根节点: 管理器与加载的物件挂在它下面, 切换场景时不被销毁
 */
public static class CRoot
{
    static GameObject g_root;

    public static void AddChild(GameObject go)
    {
        if (go == null)
            return;
        if (g_root == null)
        {
            g_root = new GameObject("CRoot");
            Object.DontDestroyOnLoad(g_root);
        }
        go.transform.parent = g_root.transform;
    }
}
