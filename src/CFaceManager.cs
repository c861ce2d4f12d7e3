/*
 * Maps animated chat faces onto font characters at startAscii plus a frame offset. lstFace holds
 * each face's offsets. Face numbers become the characters shown at a frame count, and a character
 * in text maps back to its face and frame. initFace must fill the table before either lookup finds
 * anything.
 */
using System.Collections.Generic;
using System.Text;

/**
 * 聊天表情: 表情的每一帧是字体中的一个字符 (startAscii + 帧序号),
 * lstFace[i] 为第 i 个表情的帧序号, 每 faceChangeFrame 帧换一帧
 */
public class CFaceManager
{
    public struct TFace
    {
        public bool isFace;     // 该位置是否为表情字符
        public int face;        // 表情序号
        public int frame;       // 表情内的帧序号
    }

    public static int startAscii = 0xE000;  // 第一个表情字符 (私用区, 不与文字冲突)
    public static int oneFaceLen = 2;       // 默认每个表情的帧数
    public static int allFace = 40;         // 默认表情个数
    public static int faceChangeFrame = 10; // 换帧间隔 (帧)

    public int maxFaceLen = 0;              // 最长表情的帧数
    public List<int[]> lstFace = new List<int[]>();

    static CFaceManager g_instance;

    public static CFaceManager getInstance()
    {
        if (g_instance == null)
            g_instance = new CFaceManager();
        return g_instance;
    }

    public static string Chr(int code)
    {
        return ((char)code).ToString();
    }

    // 默认表情表: 第 i 个表情用 i * oneFaceLen 起的 oneFaceLen 帧
    public void initFace()
    {
        List<int[]> faces = new List<int[]>();
        for (int i = 0; i < allFace; i++)
        {
            int[] frames = new int[oneFaceLen];
            for (int j = 0; j < oneFaceLen; j++)
                frames[j] = i * oneFaceLen + j;
            faces.Add(frames);
        }
        initFace(faces);
    }

    public void initFace(List<int[]> faces)
    {
        lstFace = faces ?? new List<int[]>();
        maxFaceLen = 0;
        for (int i = 0; i < lstFace.Count; i++)
        {
            if (lstFace[i] != null && lstFace[i].Length > maxFaceLen)
                maxFaceLen = lstFace[i].Length;
        }
    }

    // 第 frameCount 帧时各表情应显示的字符
    public string getFaceList(int frameCount, List<int> faces)
    {
        StringBuilder sb = new StringBuilder();
        if (faces == null)
            return string.Empty;
        for (int i = 0; i < faces.Count; i++)
        {
            int f = faces[i];
            // Face numbers outside the table, or ones with no frames, add no character, so the
            // result can be shorter than faces.
            if (f < 0 || f >= lstFace.Count || lstFace[f] == null || lstFace[f].Length == 0)
                continue;
            int[] frames = lstFace[f];
            // For example, frameCount 25 with faceChangeFrame 10 gives step 2; with two frames, 2
            // % 2 picks frames[0]. A non-positive interval keeps every face on its first frame.
            int step = faceChangeFrame > 0 ? frameCount / faceChangeFrame : 0;
            sb.Append(Chr(startAscii + frames[step % frames.Length]));
        }
        return sb.ToString();
    }

    // text 第 index 个字符所属的表情与帧
    public TFace getFaceData(string text, int index)
    {
        TFace data = new TFace();
        // On a miss the result keeps isFace false and face and frame at -1.
        data.face = -1;
        data.frame = -1;
        if (string.IsNullOrEmpty(text) || index < 0 || index >= text.Length)
            return data;
        // A character below startAscii gives a negative offset, which matches only if the table
        // holds negative offsets. The first face containing the offset wins.
        int code = text[index] - startAscii;
        for (int i = 0; i < lstFace.Count; i++)
        {
            int[] frames = lstFace[i];
            int j = frames == null ? -1 : System.Array.IndexOf(frames, code);
            if (j >= 0)
            {
                data.isFace = true;
                data.face = i;
                data.frame = j;
                break;
            }
        }
        return data;
    }
}
