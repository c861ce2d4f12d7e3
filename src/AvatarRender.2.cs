using UnityEngine;
using System;
public partial class AvatarRender
{
	public String name_model;
	/// <summary>
	/// Starts false; scripts read and write it under the same name, m_isMultTexture.
	/// </summary>
	public bool m_isMultTexture = false;
	public String name_texPackage;
	public String name_texMap;
}
