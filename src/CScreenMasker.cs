/*
 * Drives one screen-covering quad parented to the main camera plus an optional UISprite, and
 * animates both from Update. The singleton is created lazily, and Awake builds the quad with a
 * Custom/ScreenMask_Efx material and leaves it disabled. play and tweenMaskAlpha tween the
 * sprite's fill amount or alpha and fire a one-shot callback at the end. The view mask fades the
 * material colour to a grey level, holds it and fades back. A static variant holds until it is
 * closed, and other effects reach the same renderer through getEfxScreen.
 */
using UnityEngine;

#region 自定义屏幕效果
	/// <summary>
	/// 屏幕贴图遮盖。
	/// </summary>
public class CScreenMasker :MonoBehaviour
{
	/// <summary>
	/// Chooses which sprite property updateUIMask writes the tweened value into: Amount drives
	/// fillAmount, Alpha drives alpha.
	/// </summary>
	enum MaskType
	{
		Amount,
		Alpha,
	}
	
	static private CScreenMasker g_instance ;
	public UISprite mask;

	/// <summary>
	/// Only fills an empty slot. Once a sprite is set, here or by Awake, later calls leave it
	/// unchanged.
	/// </summary>
	public void setMaskSprite(UISprite tMask)
	{
		if (mask == null)
		{
			mask = tMask;
		}
	}
	private float m_from;

	private float m_to;

	private float m_time;

	private float m_current;

	private bool m_isPlay =false ;

	private float m_bufTime ;

	private  MaskType	maskType;

	private EVENT_ELEMENT m_callBack;
	private MeshRenderer m_matEfxScreen;




	/// <summary>
	/// AddComponent runs Awake right away, so the returned instance already sits under Camera.main
	/// with its quad built, and a main camera must exist.
	/// </summary>
	public static CScreenMasker getInstance()
	{
		if (g_instance == null)
		{
			//gameobject only for MonoBehaviour exist, it can be shared
			GameObject mgo = new GameObject("CScreenMasker");
			g_instance = mgo.AddComponent<CScreenMasker>();
		}
		return g_instance;
	}


	#region sprite mask

    public float fillSpeed = 1.5f;

	public void setFillAmount(float value)
	{
		m_current = value;
		if (mask != null)
		{
			mask.fillAmount = m_current;
			mask.alpha = 1;
		}

	}


	public void setMaskAlpha(float value)
	{
		value = Mathf.Clamp01(value);
		if (mask != null)
		{
			mask.alpha = value;
		}

	}

	public void tweenMaskAlpha(float from, float to, float time)
	{
		tweenMaskAlpha(from, to, time, null);
	}
	
	public void tweenMaskAlpha(float from, float to, float time, EVENT_ELEMENT callBack)
	{
		m_from = from;
		m_to = to;
		m_time = time;
		m_isPlay = true;
		m_bufTime = 0;
		m_callBack = callBack;
		
		maskType = MaskType.Alpha;
		
		if (mask != null)
		{
			mask.alpha = m_from;
			mask.fillAmount = 1;
		}
	}

	
	public void play(float from, float to)
	{
		play(from, to, 1.0f, null);
	}
	
	public void play(float from, float to, float time)
	{
		play(from, to, time, null);
	}
	/// <summary>
	/// Shares its timer fields with the alpha tween, so starting either one replaces any running
	/// tween, callback included.
	/// </summary>
	public void play(float from, float to, float time, EVENT_ELEMENT callBack)
	{
		m_from = from;
		m_to = to;
		m_time = time;
		m_isPlay = true;
		m_bufTime = 0;
		m_callBack = callBack;
		
		maskType = MaskType.Amount;
		
		if (mask != null)
		{
			mask.fillAmount = m_from;
			mask.alpha = 1;
		}
	}
	#endregion
	public MeshRenderer getEfxScreen()
	{
		return m_matEfxScreen;
	}

	public void setEfxScreenActive(bool active)
	{
		m_matEfxScreen.enabled = active;
	}

	public string nameColor = "_Color";

	/// <summary>
	/// offsetZ puts the quad just past the near clip plane so it is not clipped. offsetW pads each
	/// half-extent so the quad overlaps the screen edges.
	/// </summary>
	private float offsetZ = 0.01f;

	private float offsetW = 0.02f;

	#region 正在屏幕渲染材质为的屏幕效果参数
	private float m_targetColor ;
		
	private float m_duration = 1.0f;
		
	private Color m_currentViewColor = Color.white;

	private float m_sourceColor = 1.0f;
	
	private float m_crossIn;
		
	private float m_crossOut;
		
	private float m_bufCrossIn;
	
	private float m_bufCrossOut;
	
	private float m_bufDuration;
	
	private bool m_isViewMask;

    private bool isStaticViewMask;
	
	/// <summary>
	/// Runs three phases on the timers reset by setViewMask. Cross-in lerps from m_sourceColor to
	/// m_targetColor over m_crossIn seconds, hold keeps the target for m_duration, and cross-out
	/// lerps back over m_crossOut before restoring and disabling. With target 0.2 and crossIn 0.5,
	/// after 0.25 s the factor is 0.5 and the grey is 0.6.
	/// </summary>
	private void updateViewMask()
	{
		if (m_isViewMask && m_matEfxScreen != null)
		{
			if (m_bufDuration >= m_duration)
			{
				m_bufCrossOut += Time.deltaTime;

				// A zero m_crossOut ends on the first frame of this phase. The source level is
				// written back before disabling, for the next user of the quad.
				if ( m_bufCrossOut >= m_crossOut)
				{
					//再不优雅也不能做1000次运算
					m_currentViewColor.r = m_sourceColor;
					m_currentViewColor.g = m_sourceColor;
					m_currentViewColor.b = m_sourceColor;
					m_currentViewColor.a = m_sourceColor;
					
					m_matEfxScreen.material.SetColor(nameColor, m_currentViewColor);	
					m_matEfxScreen.enabled = false;
					m_isViewMask = false;
				}
				else
				{
					float lerpFactor = m_bufCrossOut / m_crossOut;
					float _r = Mathf.Lerp(m_targetColor, m_sourceColor, lerpFactor);
					m_currentViewColor.r =_r;
					m_currentViewColor.g =_r;
					m_currentViewColor.b =_r;
					m_currentViewColor.a =_r;
					m_matEfxScreen.material.SetColor(nameColor,m_currentViewColor);		 
				}
			}
			else if (m_bufCrossIn >= m_crossIn)
			{
				// The hold phase keeps the target grey, also when there is no cross-in to reach it.
				m_matEfxScreen.material.SetColor(nameColor, new Color(m_targetColor, m_targetColor, m_targetColor, m_targetColor));
				m_bufDuration +=  Time.deltaTime;
			}
			else
			{
				m_bufCrossIn +=  Time.deltaTime;
				float lerpFactor = m_bufCrossIn / m_crossIn;
				float _r = Mathf.Lerp(m_sourceColor, m_targetColor, lerpFactor);
				m_currentViewColor.r =_r;
				m_currentViewColor.g =_r;
				m_currentViewColor.b =_r;
				m_currentViewColor.a =_r;	
				m_matEfxScreen.material.SetColor(nameColor,m_currentViewColor);		
			}
		}
	}

    /// <summary>
    /// A duration of float.MaxValue keeps the hold phase from ending, so the mask stays until
    /// closeStaticViewMask. Meanwhile the flag turns repeat opens and every playViewMask call into
    /// no-ops.
    /// </summary>
    public void openStaticViewMask(float bValue, float inCross)
    {
        if (!isStaticViewMask)
        {
            isStaticViewMask = true;
            setViewMask(bValue, inCross, float.MaxValue, inCross);
        }
    }

    /// <summary>
    /// Zero cross-in and zero duration make updateViewMask go straight to cross-out, from the held
    /// grey to the source level over outCross seconds.
    /// </summary>
    public void closeStaticViewMask(float outCross = 0.2f)
    {
        if (isStaticViewMask)
        {
            isStaticViewMask = false;
            setViewMask(m_targetColor,0,0, outCross);
        }
    }

    public void playViewMask(string param)
    {
        if (isStaticViewMask)
        {
            return;
        }

        // Expects four ';'-separated floats: grey, cross-in, hold and cross-out, e.g.
        // "0.3;0.5;1;0.5". A null or shorter array does nothing, and float.Parse throws on
        // non-numeric text.
        string[] args = CDataTranslator.StringToArray(param, ';');
        if (args != null && args.Length >= 4)
        {
            playViewMask(float.Parse(args[0]), float.Parse(args[1]), float.Parse(args[2]), float.Parse(args[3]));
        }

    }

	public void playViewMask(float bValue, float inCross,float fDuration, float outCross)
	{
        if (isStaticViewMask)
        {
            return;
        }
        setViewMask(bValue, inCross, fDuration, outCross);
	}

    /// <summary>
    /// Resets every timer, so a call made mid-fade restarts at cross-in. The renderer from Awake
    /// must already exist.
    /// </summary>
    private void setViewMask(float bValue, float inCross, float fDuration, float outCross)
    {
        m_targetColor = bValue;
        m_duration = fDuration;
        m_crossIn = inCross;
        m_crossOut = outCross;

        m_bufCrossIn = 0;
        m_bufCrossOut = 0;
        m_bufDuration = 0;
        m_isViewMask = true;

        m_matEfxScreen.enabled = true;
    }

	private void createScreenMask()
	{	
		float ZMask = Camera.main.nearClipPlane+offsetZ;		
		// fieldOfView is the vertical angle in degrees. With near 0.3 and fov 60, ZMask is 0.31
		// and the half-height is 0.31*0.577+0.02≈0.199. At aspect 16/9 the half-width is
		// ≈0.199*1.778+0.02≈0.374.
		float maskHeight = (ZMask * Mathf.Tan(((Mathf.PI/180) * (Camera.main.fieldOfView/2))) + offsetW);
		float maskWidth = (maskHeight * Camera.main.aspect + offsetW);
		
		Vector2[] uvs = {new Vector2(1, 0), new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1)};
		Vector3[] vertices = {
				new Vector3(-maskWidth,  maskHeight,  ZMask),
				new Vector3(-maskWidth, -maskHeight,  ZMask),
				new Vector3( maskWidth, -maskHeight,  ZMask),
				new Vector3( maskWidth,  maskHeight,  ZMask)
		};
		int[] triangles = { 0, 2, 1, 0, 3, 2 };
		
		Mesh mesh = new Mesh();
		MeshFilter _meshFilter = this.gameObject.GetComponent<MeshFilter>();
		if (null == _meshFilter)
		{
			_meshFilter = this.gameObject.AddComponent<MeshFilter>();
		}
		MeshRenderer _rendererMat = this.gameObject.GetComponent<MeshRenderer>();
		if (null == _rendererMat )
		{
			_rendererMat = this.gameObject.AddComponent<MeshRenderer>();
		}
		
		_meshFilter.mesh = mesh;
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		
		_rendererMat.material = new Material(Shader.Find("Custom/ScreenMask_Efx"));
		m_matEfxScreen = _rendererMat;
		m_matEfxScreen.enabled = false;
	}
		
	void Awake () 
	{

		// A zero local position and rotation make the quad's local z its distance in front of the
		// camera, and it moves with the camera.
		transform.parent = Camera.main.transform;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;

		if (mask == null)
		{
			mask = gameObject.GetComponent<UISprite>();
		}
		createScreenMask();
	}
	#endregion


	void updateUIMask()
	{

		if (m_isPlay)
		{			
			m_bufTime += Time.deltaTime;
			
			// Mathf.Lerp clamps the ratio, so the last frame lands exactly on m_to. Tweening 0 to
			// 1 over 2 s gives 0.25 after 0.5 s.
			m_current = Mathf.Lerp(m_from, m_to, m_bufTime / m_time);
			
			switch ( maskType )
			{
			case MaskType.Amount:
			{
				if (mask != null)
				{
					mask.fillAmount = m_current;
				}
				break;
			}
			case MaskType.Alpha:
			{
				if (mask != null)
				{
					mask.alpha = m_current;
				}
				break;
			}
			}

			// Ends once the tween time is up. The callback is cleared after the call so it fires once.
			if (m_bufTime >= m_time)
			{
				if (m_callBack != null)
				{
					m_callBack(null);
				}
				
				m_callBack = null;
				m_isPlay = false;
			}
		}
	}
	
	void Update () 
	{
		updateUIMask();
		
		updateViewMask();
	}
}
#endregion
