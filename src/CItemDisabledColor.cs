/*
 * Greys or restores active child UIButtons and tints active child UISprites black or white,
 * following isDisabled. Setting isDisabled only raises needSet. The next Update applies the
 * colours in one pass and clears the flag, so several changes within one frame cost a single pass.
 */
using UnityEngine;

public class CItemDisabledColor : MonoBehaviour , IUpdateControl {
	
	[SerializeField]
	protected string m_strRefreshEvent = string.Empty;
	
	[SerializeField] [HideInInspector]
	protected string m_className = string.Empty;

	public string refreshEvent
	{
		set{ m_strRefreshEvent = value; }
		get{ return m_strRefreshEvent; }
	}

	public bool isDisabled
	{
		set{disabled = value;
		        needSet = true;}
		get{ return disabled;}
	}
	
	public string className
	{
		set{ m_className = value; }
		get{ return m_className; }
	}

	private bool disabled = false;
	private bool needSet = false;

	void Update(){
		if( needSet ){
			setItemColor();
			needSet = false;
		}
	}


	
	private void setItemColor(){
		var buttons = GetComponentsInChildren<UIButton>();
		for( int i = 0;i < buttons.Length;i++ ){
			buttons[i].isGray = disabled;
			buttons[i].UpdateColor(true);
		}
		var sprites = GetComponentsInChildren<UISprite>();
		for( int i = 0;i < sprites.Length;i++ ){
			if( disabled ){
				sprites[i].color = Color.black;
			}else{
				sprites[i].color = Color.white;
			}
		}
	}
}
