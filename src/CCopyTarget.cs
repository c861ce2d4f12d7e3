/*
 * Keeps an instantiated clone of a target transform and makes one of them track the target each
 * frame. copy() recovers any earlier clone, clones the new target and parents it. With
 * m_selfFollow, Update moves this object to the target's world position and rotation, and the
 * clone sits at local zero under it. Otherwise Update moves the clone itself. clear() drops both
 * and recovers the clone, and OnDisable calls it when m_bDelDisable is set.
 */
using UnityEngine;

public class CCopyTarget : MonoBehaviour , IUpdateControl
{
	[SerializeField]
	private Transform m_tranTarget;
	[SerializeField]
	private Transform m_tranTmp;
	[SerializeField]
	private bool m_bDelDisable = false;
	[SerializeField]
	private bool m_selfFollow = true;
	[SerializeField]
	protected string m_strRefreshEvent = string.Empty;
	[SerializeField]
	protected string m_className = string.Empty;

	public string refreshEvent
	{
		set{ m_strRefreshEvent = value; }
		get{ return m_strRefreshEvent; }
	}
	
	public string className
	{
		set{ m_className = value; }
		get{ return m_className; }
	}

	public void copy(Transform target , Transform parent = null)
	{
		if(m_tranTmp != null)
		{
			CResourceManager.getInstance().recoverObject(m_tranTmp.gameObject);
			m_tranTmp = null;	
		}

		m_tranTarget = target;
		GameObject g = GameObject.Instantiate(target.gameObject) as GameObject;
		m_tranTmp = g.transform;

		// This runs before reparenting, and setting Transform.parent keeps the world pose, so with
		// m_selfFollow off the clone stays on the target.
		updatePosition();

		if( parent == null )
		{
			parent = transform;
		}
		m_tranTmp.parent = parent;
		
		if( m_selfFollow )
		{
			m_tranTmp.transform.localPosition = Vector3.zero;
		}
	}

	public void clear()
	{
		if( m_tranTarget )
		{
			m_tranTarget = null;
		}
		if( m_tranTmp != null )
		{
			CResourceManager.getInstance().recoverObject(m_tranTmp.gameObject);
			m_tranTmp = null;	
		}
	}

	void updatePosition()
	{	
		if( m_selfFollow )
		{
			if(m_tranTarget)
			{
				transform.position = m_tranTarget.transform.position;
				transform.eulerAngles = m_tranTarget.transform.eulerAngles;
			}
		}
		else
		{
			if(m_tranTarget && m_tranTmp)
			{
				m_tranTmp.position = m_tranTarget.transform.position;
				m_tranTmp.eulerAngles = m_tranTarget.transform.eulerAngles;
			}
		}
	}

	void Update()
	{
		updatePosition();
	}

	void OnDisable()
	{
		if( m_bDelDisable )
		{
			clear();
		}
	}
}
