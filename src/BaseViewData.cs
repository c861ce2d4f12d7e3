/*
 * Holds a model name, a texture pack name and per-material view data.
 */
using UnityEngine;

public class BaseViewData
{
	public string modelName;
	public string texPackName;
	
	public ViewObjectMatData[] matData;
}
