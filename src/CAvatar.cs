/*
 * Unity component that owns a character's display model and passes size, update, reset and
 * teardown calls on to its capsule, motion, animation, render and mark-point helpers. A model is
 * attached from an existing child named "avatar", from a synchronous load, or from an asynchronous
 * load callback. Attaching parents it under the host, applies the stored source position and
 * scale, hands it to every helper, then reapplies the current size. Awake must cache the host
 * transform before any model is attached; Update ticks motion, animation and render each frame.
 * Clamp_Rot is a small inclusive float range.
 */
using System;

using UnityEngine;


public class CAvatar : MonoBehaviour 
{
	///////////////////////////
	//public
	public GameObject character
	{
		get{ return m_avatar; }
	}
    /// <summary>
    /// Returns the attached model, the same object as model, not the host GameObject that character
    /// returns.
    /// </summary>
    public GameObject avatar
    {
        get { return m_model; }
    }
	public GameObject model
	{
		get{ return m_model; }
	}
    public string avatarProperty
    {
        get { return m_Property; }
    }
	public string avatarTag
	{
		get { return m_tag; }
	}
	public AvatarCapsule avatarCapsule = new AvatarCapsule();
	public AvatarMotion moveMotion = new AvatarMotion();
	public AvatarAnimation animationMotion = new AvatarAnimation();
	public AvatarRender avatarRender = new AvatarRender();
    public AvatarMarkPoint avatarMarkPoint = new AvatarMarkPoint();
	public Vector3 sourceModelScale = Vector3.one;
	public Vector3 sourceModelPosition = Vector3.zero;
    #region public interface
    public string getName()
	{
		return gameObject.name;
	}
	public string getProperty()
	{
		return m_Property;
	}
	public void setProperty(string param)
	{
        m_Property = param;
	}
	public string getTag()
	{
		return m_tag;
	}
	public void setTag(string strTag)
	{
		m_tag = strTag;
	}
    /// <summary>
    /// A null argument is ignored. Otherwise the model is re-parented under the host with zero
    /// local rotation, given the stored source position and scale, and then resized. For example, a
    /// source scale of (1,1,1) and a current size of 2 give a local scale of (2,2,2).
    /// </summary>
    public void setAvatarModel(GameObject go)
    {
        if(go == null)
            return;
        m_model = go;
        m_trans_model = go.transform;
        m_trans_model.parent = m_trans_avatar;
        m_trans_model.localEulerAngles = Vector3.zero;
        m_trans_model.localPosition = sourceModelPosition;
        m_trans_model.localScale = sourceModelScale;
        animationMotion.setAnimation(m_model.GetComponent<Animation>());
        animationMotion.setEntity(this);
        avatarMarkPoint.setModel(m_model);
        avatarRender.setModel(m_model, 1);
        moveMotion.setModel(m_model);
        refreshSizeAvatar(m_currentSize);
    }
    private void callback_avatarLoad(object param)
	{
		try
		{
            // The lock is cleared before any check, so a failed load still lets a later
            // createModel call try again.
            mlocakLoadModel = false;

            if(param == null)
            {
                DebugConsole.LogError("callback_avatarLoad param is null");
                return;
            }

            AssetInfo ainfo = (AssetInfo)param;
            if(ainfo == null || ainfo.data == null)
            {
                DebugConsole.LogError("callback_avatarLoad AssetInfo.data is null");
                return;
            }

            setAvatarModel(ainfo.data as GameObject);

        }catch(Exception ex)
		{
			DebugConsole.LogError("callback_avatarLoad Exception: " + ex.Message);
		}
	}
    public bool findModelSelf()
    {
        // The child's authored scale and position become the source values, so later resizes
        // multiply from them.
        Transform trans = this.gameObject.transform.FindChild("avatar");
        if (trans != null)
        {
            sourceModelScale = trans.localScale;
            sourceModelPosition = trans.localPosition;
            setAvatarModel(trans.gameObject);
            return true;
        }        
        return false;
    }
    /// <summary>
    /// Order of attempts: an already present or pending model, then a child named "avatar", then an
    /// async or sync load of avatarRender.name_model.
    /// </summary>
    public void createModel(bool isModelAsyn = false)
    {
        if (m_model != null || mlocakLoadModel)
        {
			// With a model already present or loading, the call only requests size 1, which
			// reSizeAvatar ignores if the size is already 1.
			reSizeAvatar(1.0f);
            return;
        }

        if (findModelSelf())
            return;

        if (isModelAsyn)
        {
            // Setting the flag before the request makes repeated calls during the load return
            // early instead of starting a second load.
            mlocakLoadModel = true;
            CResourceManager.getInstance().loadAsyn(avatarRender.name_model, new EVENT_ELEMENT(callback_avatarLoad));
        }
        else
        {
            // If the loaded asset is not a GameObject, the cast yields null and setAvatarModel
            // leaves the avatar without a model.
            m_model = CResourceManager.getInstance().load(avatarRender.name_model) as GameObject;
            setAvatarModel(m_model);
        }
    }
	public void setSourceScale(Vector3 scale)
	{
		sourceModelScale = scale;
	}
	public float getSize()
	{
		return m_currentSize;
	}
	public bool getActive()
	{
		return this.gameObject.activeSelf;
	}
    private void refreshSizeAvatar(float size)
    {
		// The capsule is resized even with no model attached, while the model, render and mark
		// points are resized only when a model exists.
		avatarCapsule.reSize( size );
		if(avatar != null)
		{
			avatar.transform.localScale = sourceModelScale * size;
			avatarRender.reSize( size );
			avatarMarkPoint.reSize( size );
		}
	}
    public void reSizeAvatar(float size)
    {
		// Zero, negative or unchanged sizes are ignored, so the helpers are not rescaled
		// needlessly.
		if(m_currentSize != size &&  size > 0)
        {
            m_currentSize = size;
            refreshSizeAvatar(m_currentSize);
        }
    }
    public void setCapsuleController(string cType)
    {
        setAvatarCapsule(cType);
    }
	public void setAvatarCapsule(string cType)
	{
		avatarCapsule.setCapsuleController(cType, gameObject);
	}
    public Vector3 getPosPoint()
    {
		return m_trans_avatar.position;
    }
	public Vector3 getFocusPoint()
	{
		// The capsule center is added to the host's world position as given, with no rotation
		// applied.
		return avatarCapsule.center + m_trans_avatar.position;
	}
    public Vector3 getForward()
    {
        // Reads the model transform, which stays unset until a model has been attached.
        return m_trans_model.forward;
    }
    public Vector3 getEulerPoint()
    {
        return m_trans_model.eulerAngles;
    }
    #endregion
    //////////////////////////
    //core method
    private void Awake()
	{
		// These caches must be filled before setAvatarModel or getPosPoint run, because both use
		// m_trans_avatar.
		m_avatar = gameObject;
        m_trans_avatar = transform;
		moveMotion.setCharacter( m_avatar );

        avatarMarkPoint.onAwake(m_avatar);
        avatarCapsule.onAwake(m_avatar);
        animationMotion.onAwake();

    }
	private void Update()
	{
		moveMotion.onUpdate();
		animationMotion.onUpdate();
        avatarRender.onUpdate();
    }
	public void reset()
	{
		moveMotion.reset();
        avatarMarkPoint.reset();
        avatarRender.reset();
        animationMotion.reset();
        avatarCapsule.reset();
    }
	void OnDestroy()
	{
		release();
	}
	void release()
	{
        avatarRender.release();
        moveMotion.release();
        animationMotion.release();
        avatarCapsule.release();
        avatarMarkPoint.release();
        // The property string is cleared on release, so it does not survive destruction.
        m_Property = string.Empty;
    }

	public void GenShadow()
	{
		// A shadow is added only when the host has no child named "obj_shadow".
		Transform trans_shadow = m_trans_avatar.Find("obj_shadow");
		if( trans_shadow == null )
		{
			GameObject prefab = CResourceManager.getInstance().load("obj_shadow") as GameObject;
			if( prefab != null )
			{	
				// The shadow is placed under "show_pos" when that child exists, otherwise directly
				// under the host.
				Transform trans = m_trans_avatar.Find("show_pos");
				if( trans != null )
				{
					prefab.transform.parent = trans;
				}
				else
				{
					prefab.transform.parent = m_trans_avatar;
				}
				prefab.transform.localPosition = Vector3.zero;
				
				// The scale grows with the capsule radius: a boundRadius of 0.5 gives a uniform
				// scale of 4.5.
				float boundary = avatarCapsule.boundRadius * 9;
				prefab.gameObject.transform.localScale = new Vector3(boundary, boundary, boundary);
			}
		}
	}
    /// <summary>
    /// Copies the child's transform into the source values without attaching or rescaling it.
    /// </summary>
    public void setSourceTransformInfo()
    {
        Transform modelTrans = transform.Find("avatar");
        if (modelTrans != null)
        {
            sourceModelScale = modelTrans.localScale;
            sourceModelPosition = modelTrans.localPosition;
        }
    }
    public void updateAnimationList()
    {
        Animation animationComponent = gameObject.GetComponentInChildren<Animation>();
        if (animationComponent == null)
        {
            Debug.LogError("You must build this Avatar first!");
            return;
        }

        // Each clip on the first Animation found in the children is added only if no entry in
        // lstAniamtion already has its name, so running this again adds nothing new and keeps
        // existing entries.
        bool isNew = true;
        foreach (AnimationState node in animationComponent)
        {
            isNew = true;
            for (int i = 0; i < animationMotion.lstAniamtion.Count; i++)
            {
                if (animationMotion.lstAniamtion[i].name == node.clip.name)
                {
                    isNew = false;
                    break;
                }
            }

            if (isNew)
            {
                animationMotion.lstAniamtion.Add(new AnimationClipNode(node.clip.name, node.clip.length));

                Debug.Log("Add New Animation: " + node.clip.name);
            }
        }
    }
    ///////////////////////////
    //private
    private GameObject m_model;
    private GameObject m_avatar;
    private Transform m_trans_model;
	private Transform m_trans_avatar;

	private string m_Property;
	private string m_tag;

	private bool mlocakLoadModel = false;
	private float m_currentSize = 1;
}

struct Clamp_Rot
{
    public float center;
    public float min;
    public float max;
    public int index;

    /// <summary>
    /// Both bounds are inclusive, so a value equal to min or max counts as in range.
    /// </summary>
    public bool checIfInRange(float current)
    {
        if (current >= this.min && current <= this.max)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gives a range of zero width with index 0, which accepts only the value 0.
    /// </summary>
    static public Clamp_Rot NULL
    {
        get
        {
            Clamp_Rot nullVal = new Clamp_Rot();
            nullVal.center = 0;
            nullVal.min = 0;
            nullVal.max = 0;
            return nullVal;
        }
    }
};
