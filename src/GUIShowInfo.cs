/*
 * Draws info as a GUI label that follows this object's screen position, using a rich-text size
 * tag.
 */
using UnityEngine;

public class GUIShowInfo : MonoBehaviour {

    public bool IsActive = true;

    public float size_weight_fit = 0.3f;
    public float size_height_fit = 0.1f;

    public float size = 12;

    public Vector3 offset = Vector3.zero;

    private Vector3 _pos = Vector3.zero;

    public Font font_const;
    public string info = string.Empty;
    private Vector3 _pos_screem;

    private Rect rect_lable_info;

	// Use this for initialization
	void Start () {
        // The label size is fixed at Start from screen fractions; for example, 1280x720 gives 385
        // by 73.
        rect_lable_info = new Rect(0, 0, Screen.width * size_weight_fit + 1, Screen.height * size_height_fit + 1);
	}
	
	// Update is called once per frame
	void Update () {
        if (IsActive)
        {
            _pos_screem = Camera.main.WorldToScreenPoint(_pos + this.gameObject.transform.position + offset);
            rect_lable_info.x = _pos_screem.x;
            // GUI coordinates start at the top and screen coordinates at the bottom, so y is
            // flipped.
            rect_lable_info.y = Screen.height - _pos_screem.y;
        }
	}

    public void OnGUI()
    {
        if (IsActive)
        {
            if (font_const != null)
            {
                GUI.skin.font = font_const;
            }
            GUI.Label(rect_lable_info,"<size="+size+">"+info+"</size>");
        }
    }
}
