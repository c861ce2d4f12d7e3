public class AvatarActionDefine
{

    /*
     * group:Anim;
	 * paramName:Anim_Null
		 * order:(1)
		 * flag:动作类操作
		 * 参数:无
	 * 
	 * 作用：直接播放当前动作（不需要空动画）
     * 
     * 通过空动画，让Deputy自动移除跳出动作
	 * 
	 * group:Anim;
	 * paramName:Anim_Hit
		 * order:(2) efx_null;1
		 * flag:动作类操作
		 * 参数：efx_null 碰撞源特效;时间;
	 * 
	 * 作用：根据单位碰撞状态，播放动作
	 *     如果单位状态是hit，则播放该动作
	 *     并且播放受击特效（特效位置固定，播放一遍）
	 * 
	 * group:Anim;
	 * paramName:Anim_Dip
		 * order:(5) 0.2;efx_null;efx_null;1;0
		 * flag:动作类操作
		 * 参数：攻击时间;敌方受击特效;我方持续性特效;曝光时间;光标位置
	 * 
	 * 作用：按曝光时间点执行后续数据
	 *     本动作需要空动画支持
	 *     曝光时间在攻击时间内，不包含0字符
	 *     受击特效播放IN_NONE_CFG_SLOTS_FRAMECACHEBLEND区域内的特效
	 *     我方受击特效位于击中点特效节点位置
	 *     
	 * group:Anim;
	 * paramName:Anim_Dip_MP
		 * order:(6) 0.2;efx_null;efx_null;1;0;mark_firepoint
		 * flag:动作类操作
		 * 参数：攻击时间;敌方受击特效;我方持续性特效;曝光时间;光标位置;光标锚点位置
	 * 
	 * 作用：按曝光时间点执行后续数据
	 *     本动作需要空动画支持
	 *     曝光时间在攻击时间内，不包含0字符
	 *     受击特效播放IN_NONE_CFG_SLOTS_FRAMECACHEBLEND区域内的特效
	 *     我方受击特效位于参数5的位置
	 *     
	 * group:Anim;
	 * paramName:Anim_Dip_Op
		 * order:(5) 0.2;efx_null;efx_null;1;0
		 * flag:动作类操作
		 * 参数：攻击时间;敌方受击特效;我方持续性特效;曝光时间;光标位置
	 * 
	 * 作用：按曝光时间点执行后续数据
	 *     不需要空动画支持
	 *     曝光时间在攻击时间内，不包含0字符
	 *     受击特效播放IN_UPPER_CFG_SLOTS_FRAMECACHEBLEND区域内的特效
	 *     我方受击特效位于击中点特效节点位置
	 *     
	 * group:Anim;
	 * paramName:Anim_Efx
		 * order:(2) efx_null;1
		 * flag:动作类操作
		 * 参数：攻击方持续效果;时间
	 * 
	 * 作用：攻击方持续性特效
	 * 
	 * group:Anim;
	 * paramName:Anim_Efx_Op
		 * order:(2) efx_null;1
		 * flag:动作类操作
		 * 参数：攻击方持续效果;时间
	 * 
	 * 作用：攻击方持续性特效
	 *     播放IN_UPPER_CFG_SLOTS_FRAMECACHEBLEND区域内的特效
	 * 
	 * group:Anim;
	 * paramName:Anim_Efx_Fol
		 * order:(2) efx_null;null
		 * flag:动作类操作
		 * 参数：攻击方持续特效;
	 * 
	 * 作用：攻击方持续性特效
	 *     在固定的Node下播放特效
	 * 
	 * group:Anim;
	 * paramName:Anim_Time
		 * order:(3) 0.3;0.5;0.5
		 * flag:动作类操作
		 * 参数：补充空动画时间;补充动作播放速度(0.2~5);程序播放速度（20~200)
	 *     补充动作播放速度参数(0.2~5),与Animator控制器匹配
	 *     程序播放速度参数(20~200),与计时器控制器匹配
	 * 
	 * 作用：改动作时间和速度
	 * 
	 * group:Anim;
	 * paramName:Anim_Shake
		 * order:(3) 0.2;0.02;0.02
		 * flag:动作类操作
		 * 参数：震动时间;幅度比X;幅度比Y
	 * 
	 * 作用：整个场景震动
	 *     震动时间参数表示“单位时间内震动多少次”,震动幅度X
	 *     
	 * group:Anim;
	 * paramName:Anim_Sound
		 * order:(1) wav_sound
		 * flag:动作类
		 * 参数：声音
	 * 
	 * 作用：播放声音
	 * 
	 * group:Anim;
	 * paramName:Anim_Rush
		 * order:(2) 0.25;0
		 * flag:动作类
		 * 参数:冲撞势间;循环模式
	 * 
	 * 作用：冲撞势，目前还有循环模式逻辑
	 * 
	 * group:Anim;
	 * paramName:Anim_Mask
		 * order:(4) 0.2;0.2;0.5;0.2
		 * flag:动作类
		 * 参数:暗屏时间;停顿时间;闪烁间隔(0.1~2);闪烁时间
	 * 
	 * 作用：黑幕
	 *     闪烁间隔参数（0.1~2）与UIBlack控制器匹配
	 *     
	 * group:Anim;
	 * paramName:Anim_Queen
		 * order:(1) 3000
		 * flag:720p终结一击专用
		 * 参数:终点坐标距离
	 * 
	 * 作用：控制终结一击动作位移坐标
	 * 
	 * group:Anim;
	 * paramName:Anim_Flash
		 * order:(2) efx_null;0
		 * flag:动作类
		 * 参数:效果;时间
	 * 
	 * 作用：闪屏
	 *     该动作通常配合Dip伤害，控制非命中状态的闪屏效果
	 *     
	 * group:Anim;
	 * paramName:Anim_Camera
		 * order:(2) camera_null;0
		 * flag:动作类
		 * 参数:效果;时间
	 * 
	 * 作用：相机移动
	 * 
	 * group:Anim;
	 * paramName:Anim_UnlimitCamera
		 * order:(2) camera_null;0
		 * flag:动作类
		 * 参数:效果;时间
	 * 
	 * 作用：相机移动基本和Anim_Camera一致,不同点是此类型参数将同时控制本单位动作时间
	 * 
	 * group:Anim;
	 * paramName:Anim_HitBack
		 * order:(3) 1;0.2;0
		 * flag:动作类
		 * 参数:比例;时间;阻尼
     * 
     *  hitback 缩放值，一次动作缩放值，时间收缩时间，阻尼调幅
	 * 
	 * 作用：动作缩放
	 *     缩放的时间由所在帧数来决定，即一个技能或者某个技能的一段，只能收到其中一个hitback的影响
	 *     如果动作中有于定义的hitback倍率，则使用动作中的定义，如果动作中没有定义，则使用所在帧的定义值
	 * 
	 * group:Anim;
	 * paramName:Anim_Chain
		 * order:(3) efx_null;efx_null;
		 * flag:动作类
		 * 参数:目标受击特效;自身特效
	 * 
	 * 作用：特效链时用，请及时删除
	 * 
	 * group:Anim;
	 * paramName:Anim_Puncture
		 * order:(2) 0.2;efx_null
		 * flag:动作类
		 * 参数:光标时间;攻击方持续效果
	 * 
	 * 作用：剑路径，只要光标时间，不要曝光时间
	 * 
	 * group:Anim;
	 * paramName:Anim_DipBounce
		 * order:(5) 0.2;efx_null;efx_null;1;0
		 * flag:动作类
		 * 参数:攻击时间;敌方受击特效;我方持续效果;曝光时间;光标位置
	 * 
	 * 作用：弹反击中(参数同Anim_Dip)
	 * 
	 * group:Anim;
	 * paramName:Anim_ChainBounce
		 * order:(3) efx_null;efx_null
		 * flag:动作类
		 * 参数:目标受击特效;自身特效
	 * 
	 * 作用：弹反链式(参数同Anim_Chain)
	 * 
	 * group:Anim;
	 * paramName:Anim_IMGE
		 * order:(5) 0;0;1;0.5;0
		 * flag:动作类
		 * 参数:红色通道;绿色通道;蓝色通道;渐变时间;渐隐开关(0或1)
	 * 
	 * 作用：控制人物颜色,渐变时间为播放多长时间，渐隐开关为是否不置空色值
     *      (如果不置空，会保留上次播放的数值)
	 * 
	 * group:Anim;
	 * paramName:Anim_RushGhost
		 * order:(4) 0.25;0;0.2;0.02
		 * flag:动作类
		 * 参数:冲撞势间;循环模式;出现频率;透明度比率
	 * 
	 * 作用：同Anim_Rush,外加残影 (播放参数：残影播放频率，残影透明度)
	 * 
	 * group:Anim;
	 * paramName:Anim_Dps
		 * order:(4) 6;0.25;efx_null;2
		 * flag:动作类
		 * 参数:伤害次数;总伤害时间;击中特效;特效时间
     * 
     * 
     * 
     * group:Anim;
     * paramName:Anim_Dip_Sub
     *  order:(6) 0.2;efx_null;efx_null;1;0;0
     *  flag:动作类操作
     *  参数：攻击时间;敌方受击特效;我方持续性特效;曝光时间;光标位置
     * 作用：按曝光时间点执行后续数据
     *     不需要空动画支持
     *     曝光时间在攻击时间内，不包含0字符
     *     受击特效播放IN_UPPER_CFG_SLOTS_FRAMECACHEBLEND区域内的特效
     *     我方受击特效位于击中点特效节点位置
     *     
	 * scalingValue,scalingDuration,scalingBrake
	 * Anim_RushGhost 闪避势时，主要用于左滑闪避
	 * 
	 * group:Anim;
	 * paramName:Anim_Efx_Involve
		 * order:(3) 1;efx_null;1
		 * flag:动作类操作
		 * 参数:效果ID携带者搬到X(顺序从1开始);持续性效果;时间
	 * 
	 * 作用：特效牵连应用新方案
	 * 
	 * group:Anim;
	 * paramName:Anim_Hit_Sub
		 * order:(3) efx_null;1;0
		 * flag:动作类
		 * 参数:
	 * 
	 * 作用：受击执行
     * 
     * 
     */
    public AvatarActionDefine()
    {
    }
    /// <summary>
    /// These names match the eventType strings in ListAnimaEventDefine. The enum order, which is
    /// the numbered order shown, differs from the array order, so an enum value cannot be used as
    /// an index into the list.
    /// </summary>
    public enum AnimaEventType
    {
        Anim_Null, //0
        Anim_Efx, //1
        Anim_Efx_Op,//2
        Anim_Efx_Fol, //3
        Anim_Efx_Involve, //4
        Anim_Hit, //5
        Anim_Hit_Sub, //6
        Anim_Dip, //7
        Anim_Dip_MP,//8
        Anim_Dip_Op, //9
        Anim_Dip_Sub,//10
        Anim_DipBounce,//11
        Anim_Chain,//12
        Anim_ChainBounce,//13
        Anim_Dps,//14
        Anim_Time,//15
        Anim_Shake,//16
        Anim_Sound,//17
        Anim_Rush,//18
        Anim_RushGhost,//19
        Anim_Mask,//20
        Anim_Flash,//21
        Anim_Camera,//22
        Anim_UnlimitCamera,//23
        Anim_HitBack,//24
        Anim_Puncture,//25
        Anim_IMGE,//26
        Anim_Queen //27
    }

    /// <summary>
    /// Each entry gives an action name, its parameter count and a default parameter string
    /// separated by semicolons. The entry order matters because entry 0, Anim_Null, is the fallback
    /// for unknown names.
    /// </summary>
    public static AnimaActionDefineStruct[] ListAnimaEventDefine = new AnimaActionDefineStruct[]
    {
        AnimaActionDefineStruct.Create("Anim_Null",1,""),
        AnimaActionDefineStruct.Create("Anim_Hit",2,"efx_null;1"),
        AnimaActionDefineStruct.Create("Anim_Dip",5,"0.2;efx_null;efx_null;1;0"),
        AnimaActionDefineStruct.Create("Anim_Dip_MP",6,"0.2;efx_null;efx_null;1;0;mark_firepoint"),
        AnimaActionDefineStruct.Create("Anim_Dip_Op",5,"0.2;efx_null;efx_null;1;0"),
        AnimaActionDefineStruct.Create("Anim_Efx",2,"efx_null;1"),
        AnimaActionDefineStruct.Create("Anim_Efx_Op",2,"efx_null;1"),
        AnimaActionDefineStruct.Create("Anim_Efx_Fol",2,"efx_null;null"),
        AnimaActionDefineStruct.Create("Anim_Time",3,"0.3;0.5;0.5"),
        AnimaActionDefineStruct.Create("Anim_Shake",3,"0.2;0.02;0.02"),
        AnimaActionDefineStruct.Create("Anim_Sound",1,"wav_sound"),
        AnimaActionDefineStruct.Create("Anim_Rush",2,"0.25;0"),
        AnimaActionDefineStruct.Create("Anim_Mask",4,"0.2;0.2;0.5;0.2"),
        AnimaActionDefineStruct.Create("Anim_Queen",1,"3000"),
        AnimaActionDefineStruct.Create("Anim_Flash",2,"efx_null;0"),
        AnimaActionDefineStruct.Create("Anim_Camera",2,"camera_null;0"),
        AnimaActionDefineStruct.Create("Anim_UnlimitCamera",2,"camera_null;0"),
        AnimaActionDefineStruct.Create("Anim_HitBack",3,"1;0.2;0"),
        AnimaActionDefineStruct.Create("Anim_Chain",3,"efx_null;efx_null;"),
        AnimaActionDefineStruct.Create("Anim_Puncture",2,"0.2;efx_null"),
        AnimaActionDefineStruct.Create("Anim_DipBounce",5,"0.2;efx_null;efx_null;1;0"),
        AnimaActionDefineStruct.Create("Anim_ChainBounce",3,"efx_null;efx_null"),
        AnimaActionDefineStruct.Create("Anim_IMGE",5,"0;0;1;0.5;0"),
        AnimaActionDefineStruct.Create("Anim_RushGhost",4,"0.25;0;0.2;0.02"),
        AnimaActionDefineStruct.Create("Anim_Dps",4,"6;0.25;efx_null;2"),
        AnimaActionDefineStruct.Create("Anim_Dip_Sub",6,"0.2;efx_null;efx_null;1;0;0"),
        AnimaActionDefineStruct.Create("Anim_Efx_Involve",3,"1;efx_null;1"),
        AnimaActionDefineStruct.Create("Anim_Hit_Sub",3,"efx_null;1;0")
    };

    private static AnimaActionDefineStruct getAnimaEventDefineStruct(string pType)
    {
        // An unknown pType falls back to Anim_Null, so it gives paramCount 1 and an empty default
        // string instead of failing. Use checkAnimaActionExist to tell the two apart.
        AnimaActionDefineStruct result = ListAnimaEventDefine[0];
        for (int i = 0; i < ListAnimaEventDefine.Length; i++)
        {
            // The name comparison is ordinal and case-sensitive, and the first match wins. A
            // duplicate name would hide any later entry.
            if (ListAnimaEventDefine[i].eventType == pType)
            {
                return ListAnimaEventDefine[i];
            }
        }
        return result;
    }

    /// <summary>
    /// This is the only lookup here that reports an unknown name, because the other getters fall
    /// back to entry 0.
    /// </summary>
    public static bool checkAnimaActionExist(string pType)
    {

        for (int i = 0; i < ListAnimaEventDefine.Length; i++)
        {
            if (ListAnimaEventDefine[i].eventType == pType)
            {
                return true;
            }
        }
        return false;

    }

    public static int getParamCount(string pType)
    {
        return getAnimaEventDefineStruct(pType).paramCount;
    }

    public static string getDeafultAnimParamset(string pType)
    {
        return getAnimaEventDefineStruct(pType).deafultParam;
    }


    /// <summary>
    /// paramCount is not checked against the number of fields in deafultParam. For example,
    /// Anim_Chain declares 3 while its string "efx_null;efx_null;" splits into three fields, the
    /// last one empty.
    /// </summary>
    public struct AnimaActionDefineStruct
    {
        public string eventType;
        public int paramCount;
        public string deafultParam;
        public static AnimaActionDefineStruct Create(string _eventType, int _paramCount, string _deafultParam)
        {
            AnimaActionDefineStruct result;
            result.eventType = _eventType;
            result.paramCount = _paramCount;
            result.deafultParam = _deafultParam;
            return result;
        }
    }
}
