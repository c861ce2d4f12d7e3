/**
 * 一次异步加载的请求与结果, 加载完成后作为参数传给 callback
 */
public class AssetInfo
{
    public string path;
    public string name;
    public int id;
    public object param;
    public bool isClone;
    public EVENT_ELEMENT callback;
    public UnityEngine.Object data;    // 加载结果

    // 回调完成后释放引用
    public void release()
    {
        // Only the references are cleared; path, name, id and isClone keep identifying the
        // request.
        param = null;
        callback = null;
        data = null;
    }
}
