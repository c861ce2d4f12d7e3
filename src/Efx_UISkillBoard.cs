/*
 * Skill banner whose label text and logo and board sprite names can be set. The sprite setters
 * skip unassigned sprites. An unassigned label is looked up among children on init, on start or in
 * setText.
 */
using UnityEngine;

public class Efx_UISkillBoard:BaseEffect
{
	public UILabel label;
	
	public UISprite board;

	public UISprite logo ;

	public void setLogo(string strName)
	{
		if (logo != null)
		{
			logo.spriteName = strName;
		}
	}

	public void setBoard(string strName)
	{
		if (board != null)
		{
			board.spriteName = strName;
		}
	}

	public void setText(string info)
	{

		if (label == null)
		{
			label = this.gameObject.GetComponentInChildren<UILabel>();
		}
		
		if (label != null)
		{
			label.text = info;
		}
	}


	protected override void onInit()
	{
		if (label == null)
		{
			label = this.gameObject.GetComponentInChildren<UILabel>();
		}
	}
	
	void Start()
	{
		if (label == null)
		{
			label = this.gameObject.GetComponentInChildren<UILabel>();
		}
	}
}
