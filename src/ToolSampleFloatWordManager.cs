/*
 * Manages floating negative-number labels drawn with immediate-mode GUI. addFloatWord creates one
 * with a random value that moves 100 pixels up the screen. onUpdate moves each label on and drops
 * finished ones. onShow draws them in red at size 36 and then sets the GUI to size 16 and white.
 */
using UnityEngine;

using System.Collections.Generic;

class ToolSampleFloatWordManager
{

	private List<ToolSampleFloatword> mListFloatWord = new List<ToolSampleFloatword>();
	public float maxFloatValue =1566;
	public float minFloatValue = 800;
	public void onUpdate ()
	{
		for (int i = 0; i < mListFloatWord.Count; i++) {
			mListFloatWord [i].onUpdate ();
			if (mListFloatWord [i].isDone) {
				// Removes the head of the list: every word added here lasts the same time and is
				// appended in start order, so the oldest one finishes first.
				mListFloatWord.RemoveAt (0);
				--i;
			}
		}
	}

	public void onShow ()
	{
		GUI.skin.label.fontSize = 36;
		GUI.color = Color.red ;
		for (int i = 0; i < mListFloatWord.Count; i++) {
			mListFloatWord [i].onShow ();
		}	
		GUI.skin.label.fontSize = 16;
		GUI.color = Color.white ;
	}

	public void addFloatWord (Vector3 startPos)
	{		
		// The float range is cast to int, so the defaults give about 800 to 1566.
		int value = (int)(UnityEngine.Random.Range (minFloatValue, maxFloatValue));
		ToolSampleFloatword fw = new ToolSampleFloatword ();
		fw.text ="-"+value;
		Vector3 targetPos = startPos + new Vector3(0f,-100,0f); 
		fw.play (startPos, targetPos,1f);
		mListFloatWord.Add (fw);
	}

}
