/**
 * 界面模型的单个材质数据 (BaseViewData.matData); 目前没有字段被使用
 */
[System.Serializable]
public class ViewObjectMatData
{
}
