/*
 * Static helpers that draw wire shapes with Gizmos lines, so they must be called from OnDrawGizmos
 * or OnDrawGizmosSelected. Circles are built from one-degree segments; the cylinder and capsule
 * combine circles with straight lines.
 */
using UnityEngine;

/// <summary>
/// 修改Gizmos模式,可通过OnDrawGizmos和OnDrawGizmosSelected来设置每次所有物体都显示gizmos还是选中物体的才显示gizmos 
/// </summary>
public class GizmosTools
{

    /// <summary>
    /// 画圆，xz平面
    /// </summary>
    /// <param name="center"></param>
    /// <param name="radius"></param>
    public static void DrawCircle(Vector3 center, float radius)
    {
        // y holds the z offset, since the circle lies in the xz plane.
        float x = 0;
        float y = 0;
        // Starts at the degree-0 point, so the first segment has zero length and the loop still
        // closes after 361 points.
        Vector3 p1 = new Vector3(0, 0, radius) + center;
        Vector3 p2 = Vector3.zero + center;
        for (int degree = 0; degree <= 360; degree++)
        {
            // Point on the circle at this angle, e.g. radius 2 at 90 degrees gives offset (2, 0,
            // 0).
            x = radius * Mathf.Sin(Mathf.Deg2Rad * degree);
            y = radius * Mathf.Cos(Mathf.Deg2Rad * degree);

            p2 = center + new Vector3(x, 0, y);

            Gizmos.DrawLine(p1, p2);
            p1 = p2;
        }
    }

    /// <summary>
    /// 画圆柱体,x、z确定半径、y确定高度 ,xz平面
    /// </summary>
    /// <param name="center"></param>
    /// <param name="radius"></param>
    /// <param name="height"></param>
    public static void DrawCylinder(Vector3 center, float radius, float height)
    {
        // Centres of the top and bottom circles sit half the height above and below center.
        Vector3 p1 = center + height * Vector3.up / 2;
        Vector3 p2 = center - height * Vector3.up / 2;

        Vector3 forWard = Vector3.forward * radius;	//计算前向、右向、单位
        Vector3 right = Vector3.right * radius;

        DrawCircle(p1, radius);
        DrawCircle(p2, radius);

        // The four vertical edges join the circles at their forward, back, right and left points.
        Gizmos.DrawLine(forWard + p1, forWard + p2);
        Gizmos.DrawLine(-forWard + p1, -forWard + p2);
        Gizmos.DrawLine(right + p1, right + p2);
        Gizmos.DrawLine(-right + p1, -right + p2);
    }

    /// <summary>
    /// 参数：中心，半径，高度  -- 画制药胶囊     xz平面
    /// </summary>
    /// <param name="center"></param>
    /// <param name="radius"></param>
    /// <param name="height"></param>
    public static void DrawCapsule(Vector3 center, float radius, float height)
    {
        // Removes both hemispherical caps to leave the straight section, e.g. height 4 and radius
        // 1 place the ring centres 1 above and 1 below center.
        height -= radius * 2;
        Vector3 p1 = center + height * Vector3.up / 2;
        Vector3 p2 = center - height * Vector3.up / 2;

        Vector3 forWard = Vector3.forward * radius;	//计算前向、右向
        Vector3 right = Vector3.right * radius;

        DrawCircle(p1, radius);
        DrawCircle(p2, radius);

        float x = 0;
        float y = 0;
        Vector3 t_p1 = new Vector3(0, 0, radius) + p1;
        Vector3 t_p2 = Vector3.zero + p1;
        for (int degree = 0; degree <= 361; degree++)
        {
            x = radius * Mathf.Sin(Mathf.Deg2Rad * degree);
            y = radius * Mathf.Cos(Mathf.Deg2Rad * degree);

            // Degrees 0 to 180 trace the upper half circle around p1 and 181 to 360 the lower half
            // around p2. The jumps at 181 and 361 draw the straight sides, giving a capsule
            // outline in the yz plane.
            if (degree > 180 && degree < 361)
            {
                t_p2 = p2 + new Vector3(0, x, y);
            }
            else
            {
                t_p2 = p1 + new Vector3(0, x, y);
            }

            Gizmos.DrawLine(t_p1, t_p2);
            t_p1 = t_p2;
        }


        t_p1 = new Vector3(radius, 0, 0) + p1;
        t_p2 = Vector3.zero + p1;
        for (int degree = 0; degree <= 361; degree++)
        {
            x = radius * Mathf.Sin(Mathf.Deg2Rad * degree);
            y = radius * Mathf.Cos(Mathf.Deg2Rad * degree);

            if (degree > 180 && degree < 361)
            {
                // Same outline in the xy plane, with the horizontal offset along x.
                t_p2 = p2 + new Vector3(y, x, 0);
            }
            else
            {
                t_p2 = p1 + new Vector3(y, x, 0);
            }

            Gizmos.DrawLine(t_p1, t_p2);
            t_p1 = t_p2;
        }

    }

}
