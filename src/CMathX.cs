/*
 * Static helpers that convert between engine coordinates and server integer coordinates, turn
 * vectors into strings and back, and measure distances and angles between points. FixIntVector and
 * FixFloatVector are inverse pairs that share the same rate and offset. SerializeVector and
 * UnSerializeVector round-trip through the invariant culture and GetVector. getActionPosition and
 * DesirePoint build on Direction. The methods keep no state; only the two random helpers depend on
 * UnityEngine.Random.
 */
using System.Globalization;
using UnityEngine;

/**
 * 数学工具
 */
public class CMathX
{
    // U3D 坐标 -> 服务器整数坐标: 各轴 value * rate + offset 后取整
    public static Vector3 FixIntVector(float x, float y, float z, Vector3 rate, Vector3 offset)
    {
        // The offset is added after scaling, and Mathf.Round sends .5 to the even integer. For
        // example, x=1.234 with rate 100 and offset 5 gives 128.4, which rounds to 128.
        Vector3 v = new Vector3(x * rate.x, y * rate.y, z * rate.z) + offset;
        return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
    }

    public static Vector3 FixIntVector(float x, float y, float z, float rate, Vector3 offset)
    {
        return FixIntVector(x, y, z, new Vector3(rate, rate, rate), offset);
    }

    // 服务器坐标 -> U3D 坐标: FixIntVector 的逆运算
    public static Vector3 FixFloatVector(float x, float y, float z, Vector3 rate, Vector3 offset)
    {
        // The rounding is not undone, so 128 with rate 100 and offset 5 comes back as 1.23, not
        // 1.234. A zero rate component divides by zero and gives infinity or NaN on that axis.
        return new Vector3((x - offset.x) / rate.x, (y - offset.y) / rate.y, (z - offset.z) / rate.z);
    }

    public static Vector3 FixFloatVector(float x, float y, float z, float rate, Vector3 offset)
    {
        return FixFloatVector(x, y, z, new Vector3(rate, rate, rate), offset);
    }

    // value * rate + offset
    public static Vector3 VectorTranslator(Vector3 value, float rate, Vector3 offset)
    {
        return value * rate + offset;
    }

    public static Vector3 VectorTranslator(Vector3 value, float rate, float offset)
    {
        return VectorTranslator(value, rate, new Vector3(offset, offset, offset));
    }

    public static Vector3 VectorTranslator(float x, float y, float z, float rate, float offset)
    {
        return VectorTranslator(new Vector3(x, y, z), rate, offset);
    }

    public static float NumberTranslator(float value, float rate, float offset)
    {
        return value * rate + offset;
    }

    // "x{sep}y{sep}z" -> Vector3, 缺少或无法解析的分量为 0
    public static Vector3 GetVector(string text, string sep)
    {
        float[] f = new float[3];
        if (string.IsNullOrEmpty(text))
            return Vector3.zero;
        // A null or empty separator falls back to a comma. StringSplitOptions.None keeps empty
        // parts, so "1,,3" leaves y at 0 and z at 3. Parts after the third are ignored.
        string[] parts = text.Split(new string[] { string.IsNullOrEmpty(sep) ? "," : sep }, System.StringSplitOptions.None);
        for (int i = 0; i < parts.Length && i < 3; i++)
            float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f[i]);
        return new Vector3(f[0], f[1], f[2]);
    }

    // 世界坐标 -> 以屏幕中心为原点的 UI 坐标
    public static Vector3 GetUIPos(Camera camera, Vector3 position)
    {
        // Screen points are in pixels from the bottom-left corner, so subtracting half the screen
        // makes the centre the origin. For example, on a 1920x1080 screen, pixel (1460,540)
        // becomes (500,0) times the scale. Depth is dropped to 0.
        Vector3 sp = camera.WorldToScreenPoint(position);
        float scale = NGUITools.ScreenHeightScale;
        return new Vector3((sp.x - Screen.width * 0.5f) * scale, (sp.y - Screen.height * 0.5f) * scale, 0);
    }

    // 攻击者向目标移动的位置: t 为走到两者碰撞体相接处的比例
    public static Vector3 getActionPosition(CAvatar cAvatar, CAvatar tAvatar, float t)
    {
        if (cAvatar == null || tAvatar == null)
        {
            DebugConsole.LogError("CMathX.getActionPosition(); param is null");
            return Vector3.zero;
        }
        t = Mathf.Clamp01(t);
        Vector3 from = cAvatar.character.transform.position;
        Vector3 to = tAvatar.character.transform.position;
        float dis = Vector3.Distance(to, from);
        // The travel length is the gap between the two bounding radii. With distance 10, radii 1
        // and 2 and t=0.5, the avatar moves 3.5 toward the target. If the radii overlap, the
        // factor turns negative and the point moves away from the target. If both positions are
        // the same, Direction is zero and the result is from.
        return from + t * Direction(from, to) * (dis - cAvatar.avatarCapsule.boundRadius - tAvatar.avatarCapsule.boundRadius);
    }

    public static string SerializeVector(Vector3 v)
    {
        // The invariant culture keeps the decimal point from being written as a comma, which would
        // clash with the comma separator when UnSerializeVector reads the text back.
        return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z);
    }

    public static Vector3 UnSerializeVector(string text)
    {
        return GetVector(text, ",");
    }

    // 水平面上的随机单位方向
    public static Vector3 RandomDirection()
    {
        // Sin goes on x and Cos on z, so an angle of 0 points to +z, the same convention
        // GetEualrAngleFormDirection uses.
        float rad = Random.Range(0f, Mathf.PI * 2);
        return new Vector3(Mathf.Sin(rad), 0, Mathf.Cos(rad));
    }

    // 随机的 Y 轴朝向
    public static Vector3 RandomEularY()
    {
        return new Vector3(0, Random.Range(0f, 360f), 0);
    }

    public static float Vector3Dot(Vector3 a, Vector3 b)
    {
        return Vector3.Dot(a, b);
    }

    // 把向量转到 rotation 所表示的朝向下
    public static Vector3 VectorFormTo(Quaternion rotation, Vector3 v)
    {
        return rotation * v;
    }

    public static float DistanceOfHorizontal(Vector3 a, Vector3 b)
    {
        return new Vector2(a.x - b.x, a.z - b.z).magnitude;
    }

    public static float DistanceOfVertical(Vector3 a, Vector3 b)
    {
        return Mathf.Abs(a.y - b.y);
    }

    // 两组欧拉角各轴夹角之和 (度)
    public static float GapValueBetweenEuler(Vector3 a, Vector3 b)
    {
        // DeltaAngle takes the shortest way around, so 350 against 10 counts as 20, not 340. Each
        // axis adds 0 to 180, so the sum is 0 to 540.
        return Mathf.Abs(Mathf.DeltaAngle(a.x, b.x)) + Mathf.Abs(Mathf.DeltaAngle(a.y, b.y)) + Mathf.Abs(Mathf.DeltaAngle(a.z, b.z));
    }

    public static float DistanceSquare(Vector3 a, Vector3 b)
    {
        return (a - b).sqrMagnitude;
    }

    // 从 from 走向 to, 停在离 to 还有 distance 的位置 (不越过 from)
    public static Vector3 DesirePoint(Vector3 from, Vector3 to, float distance)
    {
        float dis = Vector3.Distance(from, to);
        // When to is already within distance, from is returned unchanged. Otherwise, for example,
        // from (0,0,0) to (10,0,0) with distance 3 gives (7,0,0).
        if (dis <= distance)
            return from;
        return to - Direction(from, to) * distance;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b);
    }

    // 从方向 from 转到方向 to 的欧拉角
    public static Vector3 GetEulerAngle(Vector3 from, Vector3 to)
    {
        return Quaternion.FromToRotation(from, to).eulerAngles;
    }

    // 在水平面上从 from 看向 to 的欧拉角
    public static Vector3 EularOfHorizontal(Vector3 from, Vector3 to)
    {
        Vector3 dir = to - from;
        // Flattening y keeps the rotation horizontal. If the points share x and z, the direction
        // is zero and the result is zero.
        dir.y = 0;
        return EularAngle(dir);
    }

    // 朝向 direction 的欧拉角
    public static Vector3 EularAngle(Vector3 direction)
    {
        // LookRotation cannot take a zero vector, so that case returns a zero rotation instead.
        if (direction == Vector3.zero)
            return Vector3.zero;
        return Quaternion.LookRotation(direction).eulerAngles;
    }

    // 从 from 看向 to 的欧拉角
    public static Vector3 EularAngle(Vector3 from, Vector3 to)
    {
        return EularAngle(to - from);
    }

    // from 到 to 绕 axis 的有向夹角 (度, -180..180)
    public static float Angle(Vector3 from, Vector3 to, Vector3 axis)
    {
        float angle = Vector3.Angle(from, to);
        // Vector3.Angle has no sign, so the sign comes from whether the cross product points along
        // axis. For example, with axis up, going from +z to +x gives a cross of +y, so the result
        // is +90.
        return Vector3.Dot(axis, Vector3.Cross(from, to)) < 0 ? -angle : angle;
    }

    // from 指向 to 的单位向量
    public static Vector3 Direction(Vector3 from, Vector3 to)
    {
        return (to - from).normalized;
    }

    // 方向的水平朝向, 只有 y (-180..180), 0 为 +z
    public static Vector3 GetEualrAngleFormDirection(Vector3 direction)
    {
        // Atan2(x, z) gives +x as 90, -x as -90 and -z as 180.
        return new Vector3(0, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0);
    }

    // 屏幕上两点 (x1, y1), (x2, y2) 的距离
    public static float GetScreemDistance(float x1, float y1, float x2, float y2)
    {
        return new Vector2(x2 - x1, y2 - y1).magnitude;
    }

    public static Vector3 GetCenter(Vector3 a, Vector3 b)
    {
        return (a + b) * 0.5f;
    }

    public static bool GetIfInRectArea(Vector2 point, Rect rect)
    {
        // Left and bottom edges count as inside; right and top edges do not.
        return point.x >= rect.x && point.x < rect.x + rect.width && point.y >= rect.y && point.y < rect.y + rect.height;
    }
}
