/*
 * Keeps one hidden NavMeshAgent object that travels to a destination and reports arrival.
 * setDestination activates it, places it at the source and stores the destination, a callback and
 * an arrival threshold. Update then watches the distance; on arrival it stops the agent, hides the
 * object and calls the callback. stop cancels a move without calling back.
 */
using UnityEngine;


public class CNavigationPath : MonoBehaviour
{
    static CNavigationPath g_instance;
    NavMeshAgent m_agent;

    EVENT_ELEMENT m_callback;
    object m_param;

    public static CNavigationPath getInstance()
    {
        // AddComponent runs Awake at once, so the new instance already has its agent and is
        // inactive when returned.
        if (g_instance == null)
        {
            GameObject inst = new GameObject("CNavigationPath");
            inst.transform.position = new Vector3(5, 5);
            CRoot.AddChild(inst);
            g_instance = inst.AddComponent<CNavigationPath>();
        }
        return g_instance;
    }

    public void clearCallback()
    {
        m_callback = null;
    }

    void Awake()
    {
        m_agent = this.gameObject.AddComponent<NavMeshAgent>();
        m_agent.height = 0.5f;
        m_agent.angularSpeed = 720;
        m_agent.acceleration = 20;
        m_agent.baseOffset = 0;
        // The object starts hidden; setDestination, setAcceleration or setActive turn it on.
        this.gameObject.SetActive(false);
    }

    public void setSpeed(float speed)
    {
        if (m_agent != null)
        {
            m_agent.speed = speed;
        }
    }

    public void setPos(Vector3 pos)
    {
        this.gameObject.transform.position = pos;
    }

    public void setAcceleration(float acceleration)
    {
        if (m_agent != null)
        {
            // Setting acceleration also activates the object.
            this.gameObject.SetActive(true);
            m_agent.acceleration = acceleration;
        }
    }

    public Transform getTransform()
    {
        return this.gameObject.transform;
    }

    public void stop()
    {
        // Only an active agent is stopped and hidden, but the callback and parameter are always
        // dropped and m_isReach is set, so Update stops testing for arrival.
        if (m_agent.gameObject.activeSelf)
        {
            m_agent.Stop();
            this.gameObject.SetActive(false);
        }
        m_callback = null;
        m_isReach = true;
        m_param = null;
    }

    public void setDestination(Vector3 source, Vector3 dest)
    {
        setDestination(source, dest, 0.01f, null);
    }

    public void setDestination(Vector3 source, Vector3 dest, float offset)
    {
        setDestination(source, dest, offset, null);
    }

    public void setDestination(Vector3 source, Vector3 dest, float offset, EVENT_ELEMENT eCall)
    {
        this.gameObject.SetActive(true);
        base.transform.position = source;
        m_agent.destination = new Vector3(dest.x, dest.y, dest.z);
        // The value is read back from the agent instead of dest, so the arrival test uses the
        // destination the agent reports.
        m_destination = m_agent.destination;
        m_callback = eCall;
        // Every assignment to m_param in this class is null, so callbacks receive null.
        m_param = null;
        m_offset = offset;
        m_isReach = false;
    }

    public void setNavDestination(Vector3 dest, float offset, EVENT_ELEMENT eCall)
    {
        // Starts from wherever the object currently is, for example after a previous move or
        // setPos.
        setDestination(base.transform.position, dest, offset, eCall);
    }

    public void setActive(bool active)
    {
        this.gameObject.SetActive(active);
    }

    private Vector3 m_destination;
    private bool m_isReach = true;
    public Vector3 Destination
    {
        get { return m_destination; }
    }
    private float m_offset = 0.01f;
    void Update()
    {
        if (!m_isReach)
        {
            // Arrival is when CMathX.DistanceSquare of the position and m_destination drops below
            // m_offset, which defaults to 0.01.
            if (CMathX.DistanceSquare(base.transform.position, m_destination) < m_offset)
            {
                m_isReach = true;
                m_agent.Stop();
                EVENT_ELEMENT callback = m_callback;
                object param = m_param;
                m_callback = null;
                m_param = null;
                m_agent.Stop();
                this.gameObject.SetActive(false);
                if (callback != null)
                {
                    // The callback runs after the fields are cleared and the object is
                    // deactivated, so it may call setDestination to start another move.
                    callback(param);
                }
            }
        }
    }
}
