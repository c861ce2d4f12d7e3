/*
 * Hosts a 3D model that the player can spin by dragging, and reports a quick tap as a click.
 * setModel parents a model at local zero with positive scale. Each frame with canDragRotate set, a
 * press whose raycast from the UI camera hits this object's own collider starts a drag. The drag
 * turns the y angle by horizontal input until release. viewBounds gives the model area's width and
 * height, used by the bounds getters, the gizmo and the context-menu box collider.
 */
using UnityEngine;

public class CModelView : MonoBehaviour , IUpdateControl {
	
	public static string D_ClickLuaEvent = "MODEL_CLICK_ANIMATION";
	private GameObject m_objModel;
	private Vector3 m_sourceEuler;
	public Vector2 viewBounds = new Vector2(0.5f,1f);
	public bool canDragRotate = false;
	public float speedRotate = 10f;
	public float deadZoomRotate = 200f;
	public bool useClickRandomAnimation = false;
	public string randomClickAnimationList = "attack;attack1";
	private bool m_isDrag = false;
	private float m_sourceAngle_y;
	private string m_sModelName = string.Empty;
	private RaycastHit m_ray_hit;
	private Camera m_myCamera;
	private float m_start_click_param = 0;
	
	[SerializeField]
	protected string m_strRefreshEvent = string.Empty;
	
	[HideInInspector] [SerializeField]
	protected string m_className = string.Empty;

	public string modelName
	{
		set{ m_sModelName = value; }
		get{ return m_sModelName;}
	}
	
	public GameObject model
	{
		set{ m_objModel = value; }
		get{ return m_objModel;}
	}
	
	public bool modelExist
	{
		get{
			if( m_objModel != null ){
				return true;
			}
			return false;
		}
	}
	
	public string refreshEvent
	{
		set{ m_strRefreshEvent = value; }
		get{ return m_strRefreshEvent; }
	}
	
	void Awake () {
		m_sourceEuler = gameObject.transform.eulerAngles;
		m_sourceAngle_y = gameObject.transform.eulerAngles.y;
		// The camera is taken once here; if it is null, no drag can ever start.
		m_myCamera = UICamera.currentCamera;
	}
	
	void Update () {
		updateRotate();
	}
	
	void on_click_opera(){
		if( useClickRandomAnimation ){
			CMessageTranslator.getInstance().passToMainDirect(D_ClickLuaEvent, this);
		}
	}
	
	void updateRotate()
	{
		if( !canDragRotate ){
			return;
		}
		
		if( !m_isDrag ){
			if( InputMotion.DeviceInputDown(0, true) ){
				if( m_myCamera != null ){
					Ray ray = m_myCamera.ScreenPointToRay(InputMotion.DeviceInputPosition);
					if(Physics.Raycast(ray,out m_ray_hit,10000))
					{
						if( m_ray_hit.collider.gameObject == gameObject )
						{
							m_isDrag = true;
							m_start_click_param = System.Environment.TickCount;
							m_sourceAngle_y = gameObject.transform.eulerAngles.y;
						}	
					}
					
				}
			}
			return;
			
		}		
		
		if( InputMotion.DeviceInputUp(0, true) )
		{
			InputMotion.GetMovDelta();
			m_isDrag = false;
			// TickCount counts milliseconds, so with deadZoomRotate 200 a release within 200 ms is
			// a click, forwarded only when useClickRandomAnimation is set.
			if( Mathf.Abs(m_start_click_param - System.Environment.TickCount) < deadZoomRotate ){
				on_click_opera();
			}
			return;
		}
		
		
		// The angle accumulates in m_sourceAngle_y, reset at each drag start, and only y is
		// replaced; e.g. delta 0.5 with speedRotate 10 lowers y by 5 degrees.
		m_sourceAngle_y -= InputMotion.TouchDeltaLeftRight() * speedRotate;
		gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,m_sourceAngle_y,gameObject.transform.eulerAngles.z);
	}
	
	public void resetSourceEuler()
	{
		gameObject.transform.eulerAngles = m_sourceEuler;
	}
	
	public float getBoundsHeight()
	{
		return viewBounds.y * transform.lossyScale.y;
	}
	
	public float getBoundsWidth()
	{
		return viewBounds.x * transform.lossyScale.x;
	}

	Vector3 abslocalScale(Vector3 scale)
	{
		return new Vector3(Mathf.Abs(scale.x),Mathf.Abs(scale.y),Mathf.Abs(scale.z));
	}
	
	public void setModel(GameObject model,string strName)
	{
		if( model != null ){
			model.transform.parent = gameObject.transform;
			model.transform.localPosition = Vector3.zero;
			// Absolute scale unmirrors the model, e.g. (-1,1,1) becomes (1,1,1).
			model.transform.localScale = abslocalScale(model.transform.localScale);
			m_objModel = model;
			m_sModelName = strName;
		}
	}
	
	public void clearModel()
	{
		m_objModel = null;
		m_sModelName = string.Empty;
	}
	
	public string className
	{
		set{ m_className = value;}
		get{ return m_className;}
	}

	Vector3 get_center()
	{
		// The centre is lifted by half the height so the area rests on the pivot; e.g.
		// viewBounds.y 1 with lossyScale.x 2 lifts it by 1.
		float half = viewBounds.y * 0.5f;
		var pos = transform.position;
		return new Vector3(pos.x,pos.y + half * transform.lossyScale.x,pos.z);
	}
	
	Vector3 get_size()
	{
		return new Vector3(viewBounds.x * transform.lossyScale.x,viewBounds.y * transform.lossyScale.y,viewBounds.x * transform.lossyScale.z);
	}
	
	[ContextMenu("Attach BoxCollider")]
	void attachBoxCollider()
	{
		BoxCollider collider = gameObject.GetComponent<BoxCollider>();
		if( collider == null )
			collider = gameObject.AddComponent<BoxCollider>();
		if( collider != null ){
			collider.center = transform.InverseTransformPoint(get_center());
			collider.size = get_size();
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(get_center(),get_size());
	}
	
	
}
