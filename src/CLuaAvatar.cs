/*
 * Exposes CAvatar operations to Lua as static callbacks with the LuaCSFunction shape: each takes
 * the Lua state pointer and returns how many results it pushed. The register_sub table pairs every
 * callback with its script-facing name, and Register hands that table to CLuaCLRCommon.Register
 * under the group name "CLAvatar". Every callback reads its avatar from stack index 1 and gives up
 * when that value is not a CAvatar: getters push nil, setters push nothing. It then reads any
 * further arguments through CLuaCLRCommon helpers with explicit defaults. Names prefixed Capsule_,
 * Motion_, Animation_, MarkPoint_ and Render_ go to the avatar's avatarCapsule, moveMotion,
 * animationMotion, avatarMarkPoint and avatarRender members, while unprefixed names call CAvatar
 * itself.
 */
using System;
using UnityEngine;
using LuaInterface;


/// <summary>
/// Static-only class with no instance state. Apart from the registration table, every member is a
/// callback that reads its arguments from the Lua stack and returns the number of values it left
/// there as results.
/// </summary>
public class CLuaAvatar
{
    /// <summary>
    /// Each row holds a callback delegate and the name it is registered under, and in every row
    /// that name equals the C# method name. A new callback needs its own row here to be handed over
    /// by Register. setCapsuleController is a second name that behaves exactly like
    /// setAvatarCapsule.
    /// </summary>
    private static object[,] register_sub = {
      { new LuaCSFunction(CLuaAvatar.getName), "getName" },
      { new LuaCSFunction(CLuaAvatar.getProperty), "getProperty" },
      { new LuaCSFunction(CLuaAvatar.setProperty), "setProperty" },
      { new LuaCSFunction(CLuaAvatar.getTag), "getTag" },
      { new LuaCSFunction(CLuaAvatar.setTag), "setTag" },
      { new LuaCSFunction(CLuaAvatar.getSize), "getSize" },
      { new LuaCSFunction(CLuaAvatar.getActive), "getActive" },
      { new LuaCSFunction(CLuaAvatar.reSizeAvatar), "reSizeAvatar" },
      { new LuaCSFunction(CLuaAvatar.setAvatarCapsule), "setAvatarCapsule" },
      { new LuaCSFunction(CLuaAvatar.setCapsuleController), "setCapsuleController" },
      { new LuaCSFunction(CLuaAvatar.getPosPoint), "getPosPoint" },
      { new LuaCSFunction(CLuaAvatar.getEulerPoint), "getEulerPoint" },
      { new LuaCSFunction(CLuaAvatar.getFocusPoint), "getFocusPoint" },
      { new LuaCSFunction(CLuaAvatar.getForward), "getForward" },
      { new LuaCSFunction(CLuaAvatar.createModel), "createModel" },
      { new LuaCSFunction(CLuaAvatar.reset), "reset" },

      { new LuaCSFunction(CLuaAvatar.Capsule_getTopHeight), "Capsule_getTopHeight" },
      { new LuaCSFunction(CLuaAvatar.Capsule_getCenterHeight), "Capsule_getCenterHeight" },
      { new LuaCSFunction(CLuaAvatar.Capsule_setActive), "Capsule_setActive" },

      { new LuaCSFunction(CLuaAvatar.Motion_setActive), "Motion_setActive" },
      { new LuaCSFunction(CLuaAvatar.Motion_checkMoveStop), "Motion_checkMoveStop" },
      { new LuaCSFunction(CLuaAvatar.Motion_checkTurnStop), "Motion_checkTurnStop" },
      { new LuaCSFunction(CLuaAvatar.Motion_setRunSpeed), "Motion_setRunSpeed" },
      { new LuaCSFunction(CLuaAvatar.Motion_setRunPoint), "Motion_setRunPoint" },
      { new LuaCSFunction(CLuaAvatar.Motion_setRunPointEnd), "Motion_setRunPointEnd" },
      { new LuaCSFunction(CLuaAvatar.Motion_setDestination), "Motion_setDestination" },
      { new LuaCSFunction(CLuaAvatar.Motion_setMoveTo), "Motion_setMoveTo" },
      { new LuaCSFunction(CLuaAvatar.Motion_trackToNavigation), "Motion_trackToNavigation" },
      { new LuaCSFunction(CLuaAvatar.Motion_setTrack), "Motion_setTrack" },
      { new LuaCSFunction(CLuaAvatar.Motion_setStay), "Motion_setStay" },
      { new LuaCSFunction(CLuaAvatar.Motion_setTurn), "Motion_setTurn" },
      { new LuaCSFunction(CLuaAvatar.Motion_setAngleDesireY), "Motion_setAngleDesireY" },
      { new LuaCSFunction(CLuaAvatar.Motion_setPosition), "Motion_setPosition" },
      { new LuaCSFunction(CLuaAvatar.Motion_setLockTurn), "Motion_setLockTurn" },
      { new LuaCSFunction(CLuaAvatar.Motion_reset), "Motion_reset" },

      { new LuaCSFunction(CLuaAvatar.Animation_setLock), "Animation_setLock" },
      { new LuaCSFunction(CLuaAvatar.Animation_getCurrentClipLength), "Animation_getCurrentClipLength" },
      { new LuaCSFunction(CLuaAvatar.Animation_refresh), "Animation_refresh" },
      { new LuaCSFunction(CLuaAvatar.Animation_setAnimationCullType), "Animation_setAnimationCullType" },
      { new LuaCSFunction(CLuaAvatar.Animation_serializeAnimationNodeList), "Animation_serializeAnimationNodeList" },
      { new LuaCSFunction(CLuaAvatar.Animation_clear), "Animation_clear" },
      { new LuaCSFunction(CLuaAvatar.Animation_resetMapping), "Animation_resetMapping" },
      { new LuaCSFunction(CLuaAvatar.Animation_changeTagMapping), "Animation_changeTagMapping" },
      { new LuaCSFunction(CLuaAvatar.Animation_getParam), "Animation_getParam" },
      { new LuaCSFunction(CLuaAvatar.Animation_checkIfCurrentClip), "Animation_checkIfCurrentClip" },
      { new LuaCSFunction(CLuaAvatar.Animation_checkIfPlay), "Animation_checkIfPlay" },
      { new LuaCSFunction(CLuaAvatar.Animation_getCurrentClipEvent), "Animation_getCurrentClipEvent" },
      { new LuaCSFunction(CLuaAvatar.Animation_getCurrentClipEvents), "Animation_getCurrentClipEvents" },
      { new LuaCSFunction(CLuaAvatar.Animation_playAsyn), "Animation_playAsyn" },
      { new LuaCSFunction(CLuaAvatar.Animation_play), "Animation_play" },
      { new LuaCSFunction(CLuaAvatar.Animation_setCurrentAnimationCallBack), "Animation_setCurrentAnimationCallBack" },
      { new LuaCSFunction(CLuaAvatar.Animation_continue), "Animation_continue" },
      { new LuaCSFunction(CLuaAvatar.Animation_pause), "Animation_pause" },
      { new LuaCSFunction(CLuaAvatar.Animation_stop), "Animation_stop" },
      { new LuaCSFunction(CLuaAvatar.Animation_invalid), "Animation_invalid" },
      { new LuaCSFunction(CLuaAvatar.Animation_reset), "Animation_reset" },

      { new LuaCSFunction(CLuaAvatar.MarkPoint_getPos), "MarkPoint_getPos" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_getEuler), "MarkPoint_getEuler" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_attachTo), "MarkPoint_attachTo" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_addWidget), "MarkPoint_addWidget" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_removeWidget), "MarkPoint_removeWidget" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_clearWidget), "MarkPoint_clearWidget" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_clearAll), "MarkPoint_clearAll" },
      { new LuaCSFunction(CLuaAvatar.MarkPoint_reset), "MarkPoint_reset" },

      { new LuaCSFunction(CLuaAvatar.Render_refreshEffect), "Render_refreshEffect" },
      { new LuaCSFunction(CLuaAvatar.Render_setTexture), "Render_setTexture" },
      { new LuaCSFunction(CLuaAvatar.Render_reset), "Render_reset" },
      { new LuaCSFunction(CLuaAvatar.Render_displayAvatar), "Render_displayAvatar" },

      { new LuaCSFunction(CLuaAvatar.Render_setLevel), "Render_setLevel" },
      { new LuaCSFunction(CLuaAvatar.Render_setQueue), "Render_setQueue" },
      { new LuaCSFunction(CLuaAvatar.Render_setShader), "Render_setShader" },
      { new LuaCSFunction(CLuaAvatar.Render_setColor), "Render_setColor" },
      { new LuaCSFunction(CLuaAvatar.Render_setValue), "Render_setValue" },      
    };


    /// <summary>
    /// Passes the whole table and the group name "CLAvatar" to the shared helper. This method reads
    /// no Lua arguments and pushes nothing itself.
    /// </summary>
    public static void Register(IntPtr L)
    {
        CLuaCLRCommon.Register(L, register_sub, "CLAvatar");
    }


    /// <summary>
    /// The MonoPInvokeCallback attribute lets this static method serve as a native callback under
    /// ahead-of-time compilation, which is how the Lua runtime calls back into C#. Stack index 1
    /// holds the receiver of a colon call such as avatar:getName(). Pushing nil in the failure
    /// branch keeps exactly one value on the stack, so the return value of 1 stays true on both
    /// paths.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getName(IntPtr L)
    {
        // The as cast turns any object that is not a CAvatar into null, and the truth test on self
        // then sends control to the nil branch. Every callback below opens with this same read and
        // test.
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushstring(L,self.getName());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// Same shape as getName: one string result for a live avatar, nil otherwise.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getProperty(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushstring(L, self.getProperty());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
	}

    /// <summary>
    /// Unlike setAvatarCapsule, this has no empty-string guard. A call with no second argument
    /// passes string.Empty straight into CAvatar.setProperty. Nothing is pushed on either path, so
    /// the callback returns 0.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setProperty(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_str = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            self.setProperty(lua_str);
        }

        return 0;
	}

    /// <summary>
    /// Returns the avatar's tag string, or nil when the receiver is not a CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getTag(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushstring(L, self.getTag());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// The fallback for a missing second argument is the avatar's current tag. A bare
    /// avatar:setTag() therefore re-sets the same tag instead of clearing it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setTag(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_str = CLuaCLRCommon.get_lua_string(L, 2, self.getTag());

            self.setTag(lua_str);
        }
        return 0;
    }

    /// <summary>
    /// The size is pushed as a Lua number. A receiver that is not an avatar yields nil instead.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getSize(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushnumber(L, self.getSize());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
	}

    /// <summary>
    /// A live avatar yields true or false, and anything else yields nil. A Lua truth test treats
    /// nil and false alike, so only an explicit comparison against nil can tell the two cases
    /// apart.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getActive(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushboolean(L, self.getActive());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// The fallback is the current size, so omitting the number re-applies the size the avatar
    /// already has. The Lua number arrives as a double and is narrowed to float before the resize;
    /// for example, 1.5 passes through unchanged.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int reSizeAvatar(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            float lua_float = (float)CLuaCLRCommon.get_lua_number(L, 2, self.getSize()); 

            self.reSizeAvatar(lua_float);
        }

        return 0;
    }

    /// <summary>
    /// An empty or missing capsule string counts as no request, and CAvatar.setAvatarCapsule is not
    /// called at all.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setAvatarCapsule(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_str = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            if (lua_str != string.Empty)
            {
                self.setAvatarCapsule(lua_str);
            }
        }

        return 0;
	}

    /// <summary>
    /// Forwards the same state pointer, so argument positions, the empty-string guard and the zero
    /// result count are identical to setAvatarCapsule.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setCapsuleController(IntPtr L)
    {
        return CLuaAvatar.setAvatarCapsule(L);
    }

    /// <summary>
    /// The position vector is pushed through push_vector3 as a single Lua value. How that value is
    /// laid out is decided by CLuaCLRCommon, and the other vector getters below share it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getPosPoint(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            CLuaCLRCommon.push_vector3(L, self.getPosPoint());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// Returns the avatar's Euler vector as one pushed value, or nil for a receiver that is not a
    /// CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getEulerPoint(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            CLuaCLRCommon.push_vector3(L, self.getEulerPoint());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// Returns the avatar's focus point as one pushed value, or nil for a receiver that is not a
    /// CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getFocusPoint(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            CLuaCLRCommon.push_vector3(L, self.getFocusPoint());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// Returns the avatar's forward vector as one pushed value, or nil for a receiver that is not a
    /// CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getForward(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            CLuaCLRCommon.push_vector3(L, self.getForward());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// The boolean at position 2 defaults to false, so a bare avatar:createModel() passes false to
    /// CAvatar.createModel.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int createModel(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_isMain = CLuaCLRCommon.get_lua_boolean(L, 2, false);

            self.createModel(lua_isMain);
        }

        return 0;
    }

    /// <summary>
    /// Calls CAvatar.reset on the avatar itself. Each sub-part also has its own reset callback
    /// further down: Motion_reset, Animation_reset, MarkPoint_reset and Render_reset.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int reset(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.reset();
        }

        return 0;
    }

    /// <summary>
    /// Reads the height through the avatar's avatarCapsule member and widens the float to double,
    /// the type lua_pushnumber takes.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Capsule_getTopHeight(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushnumber(L, (double)self.avatarCapsule.getTopHeight());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
	}

    /// <summary>
    /// Same pattern as Capsule_getTopHeight, returning the capsule's center height as a number or
    /// nil.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Capsule_getCenterHeight(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushnumber(L, (double)self.avatarCapsule.getCenterHeight());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// The flag defaults to false, so calling with no second argument deactivates the capsule
    /// rather than leaving it unchanged.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Capsule_setActive(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_isActive = CLuaCLRCommon.get_lua_boolean(L, 2, false);

            self.avatarCapsule.setActive(lua_isActive);
        }

        return 0;
    }
    
    /// <summary>
    /// Applies the same default-false rule to moveMotion: a bare call passes false to setActive.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setActive(IntPtr L)
    { 
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_isActive = CLuaCLRCommon.get_lua_boolean(L, 2, false);

            self.moveMotion.setActive(lua_isActive);
        }

        return 0;
	}

    /// <summary>
    /// Pushes moveMotion's move-stop check as a boolean, or nil when the receiver is not a CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Motion_checkMoveStop(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushboolean(L, self.moveMotion.checkMoveStop());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// Pushes moveMotion's turn-stop check as a boolean, or nil when the receiver is not a CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Motion_checkTurnStop(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushboolean(L, self.moveMotion.checkTurnStop());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }
    
    /// <summary>
    /// A missing speed becomes 0.0, which is narrowed to float and passed to setRunSpeed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setRunSpeed(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            float lua_speed = (float)CLuaCLRCommon.get_lua_number(L, 2, 0.0);

            self.moveMotion.setRunSpeed(lua_speed);
        }

        return 0;
	}

    /// <summary>
    /// This is the only callback wrapped in try. Any exception raised while reading the vector,
    /// converting the callback or starting the run is caught and dropped. The Lua caller gets no
    /// results and no error on either path.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setRunPoint(IntPtr L)
    {
        try
        {
            CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

            if (self)
            {
                // Argument 2 is read as a table holding a vector. Argument 3 is converted into an
                // EVENT_ELEMENT and passed as the finish callback, and setRunPoint's third
                // parameter is always null from this entry point.
                Vector3 lua_point = CLuaCLRCommon.get_table_vector3(L, 2);
                EVENT_ELEMENT lua_onfinish = CLuaCLRCommon.get_lua_delegate(L, 3);
                

                self.moveMotion.setRunPoint(lua_point, lua_onfinish, null);
            }
        }
        catch
        {

        }

        return 0;
	}

    /// <summary>
    /// The flag defaults to false when the second argument is absent.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setRunPointEnd(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_flag = CLuaCLRCommon.get_lua_boolean(L, 2, false);

            self.moveMotion.setRunPointEnd(lua_flag);
        }

        return 0;
	}

    /// <summary>
    /// Uses the same layout as Motion_setRunPoint, with the point at position 2 and the callback at
    /// 3, but has no try block. It differs from Motion_setMoveTo only in which moveMotion method
    /// receives the two values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setDestination(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            Vector3 lua_point = CLuaCLRCommon.get_table_vector3(L, 2);
            EVENT_ELEMENT lua_onfinish = CLuaCLRCommon.get_lua_delegate(L, 3);

            self.moveMotion.setDestination(lua_point, lua_onfinish);
        }

        return 0;
	}

    /// <summary>
    /// Reads the point and finish callback exactly as Motion_setDestination does, then hands them
    /// to moveMotion.setMoveTo.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setMoveTo(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            Vector3 lua_point = CLuaCLRCommon.get_table_vector3(L, 2);
            EVENT_ELEMENT lua_onfinish = CLuaCLRCommon.get_lua_delegate(L, 3);

            self.moveMotion.setMoveTo(lua_point, lua_onfinish);
        }

        return 0;
	}

    /// <summary>
    /// Takes no arguments beyond the receiver. The track target is the transform of the
    /// CNavigationPath singleton, passed through the same setTrack call that Motion_setTrack uses
    /// with a script-supplied transform.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Motion_trackToNavigation(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.moveMotion.setTrack(CNavigationPath.getInstance().getTransform());
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setTrack(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // The as cast turns anything that is not a Transform into null, and that null is still
            // passed on to setTrack.
            Transform lua_track = CLuaCLRCommon.get_net_object(L, 2) as Transform;

            self.moveMotion.setTrack(lua_track);
        }

        return 0;
	}

    /// <summary>
    /// Takes no arguments beyond the receiver and forwards to moveMotion.setStay.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setStay(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.moveMotion.setStay();
        }

        return 0;
	}

    /// <summary>
    /// Reads the start vector from position 2 and the end vector from 3. The speed at position 4
    /// falls back to 0.15, so avatar:Motion_setTurn(a, b) turns with speed 0.15.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setTurn(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            Vector3 lua_start = CLuaCLRCommon.get_table_vector3(L, 2);
            Vector3 lua_end = CLuaCLRCommon.get_table_vector3(L, 3);
            float lua_speed = (float)CLuaCLRCommon.get_lua_number(L, 4, 0.15);

            self.moveMotion.setTurn(lua_start, lua_end, lua_speed);
        }

        return 0;
	}

    /// <summary>
    /// Both numbers are optional. A missing desired angle is 0.0 and a missing duration is 0.15, so
    /// a bare call asks for angle 0 over 0.15.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Motion_setAngleDesireY(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            float lua_desire = (float)CLuaCLRCommon.get_lua_number(L, 2, 0.0);
            float lua_duration = (float)CLuaCLRCommon.get_lua_number(L, 3, 0.15);

            self.moveMotion.setAngleDesireY(lua_desire, lua_duration);
        }

        return 0;
    }

    /// <summary>
    /// Reads the position from the table at index 2 and forwards it to moveMotion.setPosition.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setPosition(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            Vector3 lua_point = CLuaCLRCommon.get_table_vector3(L, 2);

            self.moveMotion.setPosition(lua_point);
        }

        return 0;
	}

    /// <summary>
    /// The lock flag defaults to false, so a call without the second argument unlocks turning.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_setLockTurn(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_lock = CLuaCLRCommon.get_lua_boolean(L, 2, false);

            self.moveMotion.setLockTurn(lua_lock);
        }

        return 0;
	}

    /// <summary>
    /// Resets only the moveMotion part; CAvatar.reset is exposed separately as reset.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Motion_reset(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.moveMotion.reset();
        }

        return 0;
	}

    /// <summary>
    /// The lock flag defaults to false, so a bare call passes false to animationMotion.setLock.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_setLock(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_isLock = CLuaCLRCommon.get_lua_boolean(L, 2, false);
        
            self.animationMotion.setLock(lua_isLock);
        }

       return 0;
	}

    /// <summary>
    /// Pushes the current clip's length as a number, or nil when the receiver is not a CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Animation_getCurrentClipLength(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            LuaDLL.lua_pushnumber(L, self.animationMotion.getCurrentClipLength());
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// The Lua name Animation_refresh maps to animationMotion.refreshComponent.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_refresh(IntPtr L)
    {   
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.refreshComponent();
        }

        return 0;
	}

    /// <summary>
    /// When the string is omitted, the default is "BasedOnRenderers", the name of a member of
    /// Unity's AnimationCullingType. The string is passed on here without being parsed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_setAnimationCullType(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_str = CLuaCLRCommon.get_lua_string(L, 2, "BasedOnRenderers");

            self.animationMotion.setAnimationCullType(lua_str);
        }

        return 0;
	}

    /// <summary>
    /// Returns the serialized node list as a string, or nil when the receiver is not a CAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_serializeAnimationNodeList(IntPtr L)
	{
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string str = self.animationMotion.serializeAnimationNodeList();
            LuaDLL.lua_pushstring(L, str);
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
	}

    /// <summary>
    /// Forwards to animationMotion.clear with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Animation_clear(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.clear();
        }

        return 0;
    }

    /// <summary>
    /// Forwards to animationMotion.resetMapping with no arguments.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Animation_resetMapping(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.resetMapping();
        }

        return 0;
    }

    /// <summary>
    /// The old and new tags must both be non-empty. If either is missing, the mapping is left
    /// unchanged and nothing is reported back to Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_changeTagMapping(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_old = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            string lua_new = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);

            if (lua_old != string.Empty && lua_new != string.Empty)
            {
                self.animationMotion.changeTagMapping(lua_old, lua_new);
            }
        }

        return 0;
	}

    /// <summary>
    /// The clip name is not checked, so an empty or missing name still reaches getAnimationParam
    /// and whatever string comes back is pushed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Animation_getParam(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_name = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            string lua_param = self.animationMotion.getAnimationParam(lua_name);

            LuaDLL.lua_pushstring(L, lua_param);
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
    }

    /// <summary>
    /// There are three outcomes. A receiver that is not a CAvatar yields nil, an empty or missing
    /// name yields false without consulting animationMotion, and otherwise the result is
    /// checkIfCurrentClip's answer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_checkIfCurrentClip(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_name = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            bool lua_flag = false;

            if (lua_name != string.Empty)
            {
                lua_flag = self.animationMotion.checkIfCurrentClip(lua_name);
            }

            LuaDLL.lua_pushboolean(L, lua_flag);
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

       return 1;
	}

    /// <summary>
    /// Follows the same three-way rule as Animation_checkIfCurrentClip: nil for a bad receiver,
    /// false for an empty name, otherwise checkIfPlay's answer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_checkIfPlay(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_name = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            bool lua_flag = false;
            if (lua_name != string.Empty)
            {
                lua_flag = self.animationMotion.checkIfPlay(lua_name);
            }

            LuaDLL.lua_pushboolean(L, lua_flag);
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        return 1;
	}

    /// <summary>
    /// Looks up one event of the current clip by name and returns its parameter-set string. Both a
    /// bad receiver and a missing event yield nil, so Lua cannot tell those two cases apart.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Animation_getCurrentClipEvent(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_eventname = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            AnimationClipEventNode lua_event = self.animationMotion.getCurrentClipEvent(lua_eventname);
            if (lua_event != null)
            {
                LuaDLL.lua_pushstring(L, lua_event.getParamSet());
            }
            else
            {
                LuaDLL.lua_pushnil(L);
            }
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

        
        return 1;
    }

    /// <summary>
    /// Returns an array-style Lua table holding the parameter-set string of each matching event of
    /// the current clip.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int Animation_getCurrentClipEvents(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_eventname = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            AnimationClipEventNode[] lua_events = self.animationMotion.getCurrentClipEvents(lua_eventname);
            if (lua_events != null)
            {
                LuaDLL.lua_newtable(L);
                // The absolute index of the new table is recorded so that rawseti still targets
                // the table while each string is pushed above it.
                int top = LuaDLL.lua_gettop(L);
                for (int i = 0; i < lua_events.Length; ++i)
                {
                    // lua_rawseti pops the pushed string and stores it at key i + 1, because Lua
                    // arrays start at 1. Three events produce keys 1, 2 and 3 and leave only the
                    // table on the stack. An empty array yields an empty table rather than nil.
                    LuaDLL.lua_pushstring(L, lua_events[i].getParamSet());
                    LuaDLL.lua_rawseti(L, top, i + 1);
                }

            }
            else
            {
                // A null array yields nil, which is distinct from the empty table returned for an
                // array with no elements.
                LuaDLL.lua_pushnil(L);
            }
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }


        return 1;
    }

    /// <summary>
    /// An empty or missing clip name skips the call. Animation_play has no such guard.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_playAsyn(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_name = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            if (lua_name != string.Empty)
            {
                self.animationMotion.playAsyn(lua_name);
            }
        }

       return 0;
	}

    /// <summary>
    /// The clip name at position 2 is forwarded even when it is empty.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_play(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_name = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            // The clip's events fire unless the script passes false (looping comes from the node's
            // wrap mode). The finish callback at position 4 is optional.
            bool lua_activeEvent = CLuaCLRCommon.get_lua_boolean(L, 3, true);
            EVENT_ELEMENT lua_onfinish = CLuaCLRCommon.get_lua_delegate(L, 4);

            self.animationMotion.play(lua_name, lua_activeEvent, lua_onfinish);
        }

       return 0;
	}

    /// <summary>
    /// Reads the callback from position 2 and hands it to setCurrentAnimationCallBack. No other
    /// argument is read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_setCurrentAnimationCallBack(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            EVENT_ELEMENT lua_onfinish = CLuaCLRCommon.get_lua_delegate(L, 2);

            self.animationMotion.setCurrentAnimationCallBack(lua_onfinish);
        }

       return 0;
	}

    /// <summary>
    /// The Lua names map to differently named methods: Animation_continue calls continueAnimation,
    /// and the next three callbacks call pauseAnimation, stopAnimation and setInvalid.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_continue(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.continueAnimation();
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_pause(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.pauseAnimation();
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_stop(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.stopAnimation();
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_invalid(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.setInvalid();
        }

       return 0;
	}

    /// <summary>
    /// Resets only the animationMotion part.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Animation_reset(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.animationMotion.reset();
        }

       return 0;
	}

    /// <summary>
    /// Reads the mark point name from position 2, where an empty default is passed through
    /// unchecked, and returns that mark point's position as a vector.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_getPos(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_str = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            CLuaCLRCommon.push_vector3(L, self.avatarMarkPoint.getMarkPointPosition(lua_str));
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

       return 1;
	}

    /// <summary>
    /// Same argument handling as MarkPoint_getPos, returning the mark point's Euler vector instead
    /// of its position.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_getEuler(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_str = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            CLuaCLRCommon.push_vector3(L, self.avatarMarkPoint.getMarkPointEuler(lua_str));
        }
        else
        {
            LuaDLL.lua_pushnil(L);
        }

       return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_attachTo(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // The transform is read through CLuaTransform.getTransform rather than get_net_object.
            Transform lua_trs = CLuaTransform.getTransform(L, 2);
            string lua_str = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);
            // Transform is a UnityEngine.Object, so this truth test fails for both null and
            // destroyed objects. When it passes, the transform's GameObject is attached at the
            // mark point named by argument 3, which may be empty.
            if (lua_trs)
            {
                self.avatarMarkPoint.attachToMarkPoint(lua_trs.gameObject, lua_str);
            }
            
        }

       return 0;
	}

    /// <summary>
    /// The widget path at position 2 must be non-empty. The mark point name at position 3 may be
    /// empty and is passed on as is.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_addWidget(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_path = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            string lua_name = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);

            if (lua_path != string.Empty)
            {
                self.avatarMarkPoint.addWidgetToMarkPoint(lua_path, lua_name);
            }
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_removeWidget(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_path = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            string lua_name = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);

            // As with adding, the widget path comes first and the mark point second; only the
            // path has to be non-empty.
            if (lua_path != string.Empty)
            {
                self.avatarMarkPoint.removeWidgetInMarkPoint(lua_name, lua_path);
            }
        }

       return 0;
	}

    /// <summary>
    /// The single string at position 2 must be non-empty and is passed as the only argument to
    /// clearMarkPointWidgets.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_clearWidget(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_path = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

            if (lua_path != string.Empty)
            {
                self.avatarMarkPoint.clearMarkPointWidgets(lua_path); 
            }
        }

       return 0;
	}

    /// <summary>
    /// Takes no arguments beyond the receiver and forwards to clearAllWidgets.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_clearAll(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.avatarMarkPoint.clearAllWidgets();
        }

       return 0;
	}

    /// <summary>
    /// Resets only the avatarMarkPoint part.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int MarkPoint_reset(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.avatarMarkPoint.reset();
        }

       return 0;
	}

    /// <summary>
    /// Takes no arguments beyond the receiver and forwards to avatarRender.refreshEffect.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_refreshEffect(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.avatarRender.refreshEffect();
        }

       return 0;
	}

    /// <summary>
    /// Resets only the avatarRender part.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_reset(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            self.avatarRender.reset();
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_setTexture(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            string lua_path1 = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            string lua_path2 = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);
            string lua_prop = CLuaCLRCommon.get_lua_string(L, 4, string.Empty);

            // Both texture paths must be non-empty. The property name at position 4 is optional
            // and is passed on even when it is empty.
            if (lua_path1 != string.Empty && lua_path2 != string.Empty)
            {
                self.avatarRender.setTexture(lua_path1, lua_path2, lua_prop);
            }

        }

       return 0;
	}

    /// <summary>
    /// The display flag defaults to false, so a bare call passes false to displayAvatar.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_displayAvatar(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            bool lua_display = CLuaCLRCommon.get_lua_boolean(L, 2, false);

            self.avatarRender.displayAvatar(lua_display);
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_setLevel(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // The int cast truncates toward zero, and only levels above zero are applied. For
            // example, 2.9 becomes 2 and is applied, 0.5 becomes 0 and is ignored, and a missing
            // or negative number is ignored.
            int lua_lvl = (int)CLuaCLRCommon.get_lua_number(L, 2, 0);

            if (lua_lvl > 0)
            {
                self.avatarRender.setShaderLevel(lua_lvl);
            }
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_setQueue(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // When omitted, the queue is 2000, Unity's Geometry render queue value. The int cast
            // truncates, so 2450.7 becomes 2450, and no range check is made.
            int lua_queue = (int)CLuaCLRCommon.get_lua_number(L, 2, 2000.0);

            self.avatarRender.setRenderQueue(lua_queue);
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_setShader(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // The shader path is required. The properties string at position 3 is optional and is
            // passed on even when it is empty.
            string lua_shdpath = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            string lua_properties = CLuaCLRCommon.get_lua_string(L, 3, string.Empty);

            if (lua_shdpath != string.Empty)
            {
                self.avatarRender.setShader(lua_shdpath, lua_properties);
            }
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_setColor(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // The color is read from the table at position 2. The property name defaults to
            // "_Color", Unity's usual main-color shader property, and the mesh name defaults to
            // empty.
            Color lua_color = CLuaCLRCommon.get_table_color(L, 2);
            string lua_prop = CLuaCLRCommon.get_lua_string(L, 3, "_Color");
            string lua_mesh = CLuaCLRCommon.get_lua_string(L, 4, string.Empty);

            self.avatarRender.setColor(lua_color, lua_prop, lua_mesh);
        }

       return 0;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Render_setValue(IntPtr L)
    {
        CAvatar self = CLuaCLRCommon.get_net_object(L, 1) as CAvatar;

        if (self)
        {
            // No guard applies here, so all three values are forwarded as read, including an empty
            // path and a value that defaults to 0.0.
            string lua_path = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);
            float lua_value = (float)CLuaCLRCommon.get_lua_number(L, 3, 0.0);
            string lua_mesh = CLuaCLRCommon.get_lua_string(L, 4, string.Empty);

            self.avatarRender.setValue(lua_path, lua_value, lua_mesh);
        }

       return 0;
	}

}
