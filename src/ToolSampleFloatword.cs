/*
 * One text label moving in a straight line across GUI space. play sets the path, shifting both
 * ends by the same random horizontal amount of up to ±40 pixels. Each onUpdate call moves the
 * label along that path, and onShow draws it at its current position.
 */
using System;
using UnityEngine;

class ToolSampleFloatword
{

	public string text = string.Empty;
	private Vector3 current_pos;
	private float mduration = 1.0f;
	private float speed = 1.5f;
	
	public bool isDone { get { return mdone; } }
	public void play (Vector3 startPos,Vector3 targetPos,float duation)
	{
		buf_tick = 0f;
		mdone = false;
		Vector3 offset = new Vector3(UnityEngine.Random.Range(-40f, 40f), 0f, 0f);
		souce_pos = startPos + offset;
		current_pos = souce_pos;
		target_pos = targetPos + offset;
		mduration = duation;

	}

	private Vector3 souce_pos,target_pos;
	private float buf_tick;
	private bool mdone;
	
	public void onShow ()
	{
		GUI.Label ((new Rect(current_pos.x,current_pos.y,140,60)), text);
	}

	public void onUpdate ()
	{
		if (!mdone) {
			// Unscaled time keeps the label moving while the game is paused. With duration 1 and
			// speed 1.5, it arrives after about 0.67 s.
			buf_tick += Time.unscaledDeltaTime * speed;
			float lerp_value = buf_tick / mduration;			
			current_pos.x = Mathf.Lerp (souce_pos.x, target_pos.x, lerp_value);
			current_pos.y = Mathf.Lerp (souce_pos.y, target_pos.y, lerp_value);
			current_pos.z = Mathf.Lerp (souce_pos.z, target_pos.z, lerp_value);
			// Mathf.Lerp clamps t to 1, so the position lands exactly on the target and the
			// equality check succeeds.
			if(current_pos == target_pos)	mdone = true;
		}
	}
}
