/*
 * Each frame while IsActive is set, fills two bars from the asset bundle manager: slider2 eases
 * toward global progress and slider tracks unit progress. Both reset to zero on enable or toggle.
 */
using UnityEngine;
public class UILoadProgress : MonoBehaviour {
	public UISlider slider;
	public UISlider slider2;
	public bool IsActive=true;

	void OnEnable(){
		if(slider2!=null){
			slider2.smoothToVaule(0,0);
		}
		if(slider!=null){
			slider.smoothToVaule(0,0);
		}
	}
	public void ActiveLoadProgress(bool state){
		if(slider2!=null){
			slider2.value=0;
		}
		if(slider!=null){
			slider.value=0;
		}
		this.gameObject.SetActive(state);
	}

	void Update () {
		if(IsActive){
			
			if(slider2!=null){
				float globalProgress =CAssetBundleManager.getInstance().getGlobalProgress();
				// Easing only when behind means slider2 never moves backward if global progress
				// drops.
				if(slider2.value<= globalProgress){
					slider2.smoothToVaule(0.2f,globalProgress);
				}
			}
			if(slider!=null){
				slider.value =CAssetBundleManager.getInstance().getUnitProgress();
			}
		}
	}
}
