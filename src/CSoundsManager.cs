/*
 * Caches one SoundPlayer per sound asset name and plays, stops and scales them by name. A first
 * request stores a null placeholder and starts an async load. The load callback fills the entry,
 * applies any pending start volume and plays it. Global, music and sound levels are static, and
 * each change pushes a refresh to every loaded player. Every recoverRate frames, Update returns
 * non-playing players to CResourcePool and forgets them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSoundsManager : MonoBehaviour
{
    private static CSoundsManager g_instance;
    /// <summary>
    /// A null value means the load is pending or produced no usable player. Such an entry is never
    /// released and blocks a second load.
    /// </summary>
    public Dictionary<string, SoundPlayer> tableAudio = new Dictionary<string, SoundPlayer>();
    /// <summary>
    /// Start volumes requested before a sound finished loading, applied and removed by the load
    /// callback.
    /// </summary>
    public Dictionary<string, float> tblStartVolume = new Dictionary<string,float>();

    //全局音量
    public static float volume = 1f;
    /// <summary>
    /// Category levels, each multiplied by the global volume in getVolume.
    /// </summary>
    public static float music_volume = 1f;
    public static float sound_volume = 1f;
    public float recoverRate = 900f;
	
    /// <summary>
    /// The new component's Awake runs inside AddComponent and sets g_instance, so later calls
    /// return that same object.
    /// </summary>
    public static CSoundsManager getInstance()
    {
        if (g_instance == null)
        {
            GameObject go = new GameObject(typeof(CSoundsManager).ToString());
            CRoot.AddChild(go);
            return go.AddComponent<CSoundsManager>();
        }
        else
        {
            return g_instance;
        }
    }

    /// <summary>
    /// A sound plays at sound_volume times volume; for example, 0.5 and 0.8 give 0.4. Music uses
    /// music_volume instead, and any other type gets 1.
    /// </summary>
    public static float getVolume(SoundPlayer.SoundType sType)
    {
        switch (sType)
        {
            case SoundPlayer.SoundType.SOUND:
                return sound_volume * volume;
            case SoundPlayer.SoundType.MUSIC:
                return music_volume * volume;
            default:
                return 1;
        }
    }

    public void playSound(string _name)
    {
        if (_name == string.Empty || _name == null)
            return;
        //检查该物件是否存在
        if (tableAudio.ContainsKey(_name))
        {
            //获取对应的声音组件，进行播放。属于循环播放获得组建即可，属于非循环播放必须如此
            SoundPlayer player = tableAudio[_name];
            // While the async load is pending the entry is null, so repeat calls neither play nor
            // reload.
            if (player != null)
            {
                player.play();
            }
        }
        else
        {
            //异步加载，先加入一个null，用于当第一次播放异步加载没完成的时候，能正常停止播放
            tableAudio.Add(_name, null);
            // The null placeholder makes stopSound and repeat requests harmless until the callback
            // replaces it.
            CResourceManager.getInstance().loadAsyn(_name, new EVENT_ELEMENT(lAsynCallBack));
        }
    }

    /// <summary>
    /// Same as playSound, but applies startVolume first. On a first request the volume is parked in
    /// tblStartVolume until the asset arrives.
    /// </summary>
    public void playSound(string _name, float startVolume)
    {
        if (_name == string.Empty || _name == null)
            return;
        //检查该物件是否存在
        if (tableAudio.ContainsKey(_name))
        {
            //获取对应的声音组件，进行播放。属于循环播放获得组建即可，属于非循环播放必须如此
            SoundPlayer player = tableAudio[_name];
            if (player != null)
            {
                player.setVolume(startVolume);
                player.play();
            }
        }
        else
        {
            tableAudio.Add(_name, null);
            tblStartVolume.Add(_name, startVolume);
            CResourceManager.getInstance().loadAsyn(_name, new EVENT_ELEMENT(lAsynCallBack));
        }
    }
    public void batchPlaySound(string strName)
    {
        if (strName == null || strName == string.Empty)
            return;
        // Splits on semicolons and drops empty pieces, so "a;;b" plays a and b.
        string[] soundNames = strName.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        batchPlaySound(soundNames);
    }

    public void batchPlaySound(string[] strName)
    {
        if (strName == null)
            return;
        for (int i = 0; i < strName.Length; ++i)
        {
            playSound(strName[i]);
        }
    }

    /// <summary>
    /// Stores the player under the loaded asset's name. Assets without a SoundPlayer or clip leave
    /// the null placeholder in place.
    /// </summary>
    void lAsynCallBack(object oInfo)
    {
        AssetInfo info = (AssetInfo)oInfo;
        if (info.data != null)
        {
            GameObject go = (GameObject)info.data;
            if (go != null)
            {
                //检查是否包含声音组件
                SoundPlayer player = go.GetComponent<SoundPlayer>();
                if (player != null && player.audioSource.clip != null)
                {
                    //存储获得声音组件，用于播放
                    tableAudio[info.name] = player;
                    if (tblStartVolume.ContainsKey(info.name))
                    {
                        player.setVolume(tblStartVolume[info.name]);
                        tblStartVolume.Remove(info.name);
                    }
                    player.play();
                }
            }
        }
    }

    public void stopSound(string _name)
    {
        if (tableAudio.ContainsKey(_name))
        {
            SoundPlayer player = tableAudio[_name];
            if (player != null)
            {
                player.stop();
            }
        }
    }

    /// <summary>
    /// Calls resetVolume on each loaded player and skips pending placeholders.
    /// </summary>
    void refreshVolume()
    {
        foreach (var item in tableAudio)
        {
            if (item.Value != null)
            {
                item.Value.resetVolume();
            }
        }
    }

    public void setGlobalVolume(float value)
    {
        volume = value;
        refreshVolume();
    }

    public void setSoundVolume(float _value)
    {
        sound_volume = _value;
        refreshVolume();
    }

    public void setMusicVolume(float _value)
    {
        music_volume = _value;
        refreshVolume();
    }

    public void setAudioVolume(string _name, float _value)
    {
        if (tableAudio.ContainsKey(_name))
        {
            SoundPlayer player = tableAudio[_name];
            if (player != null)
            {
                player.setVolume(_value);
            }
        }
    }
    public SoundPlayer getSound(string _name)
    {
        if (tableAudio.ContainsKey(_name))
        {
            return tableAudio[_name];
        }
        return null;
    }

    public void removeSound(string _name)
    {
        if (tableAudio.ContainsKey(_name))
        {
            SoundPlayer sp = tableAudio[_name];
            tableAudio.Remove(_name);
            if (sp != null)
            {
                CResourcePool.getInstance().recoverObject(sp.gameObject);
            }
        }
    }

    /// <summary>
    /// 释放无用的声音资源
    /// </summary>
    public void releaseNoUseSound()
    {
        // Keys are collected first because the dictionary cannot be changed while it is being
        // enumerated.
        List<string> keys = new List<string>();
        foreach (var item in tableAudio)
        {
            if (item.Value != null)
            {
                if (item.Value.isPlay == false)
                {
                    keys.Add(item.Key);
                }
            }
        }
        for (int i = 0; i < keys.Count; ++i)
        {
            if (tableAudio[keys[i]] != null)
            {
                CResourcePool.getInstance().recoverObject(tableAudio[keys[i]].gameObject);
            }
            tableAudio.Remove(keys[i]);
        }
        keys.Clear();
        DebugConsole.update_res_unrelease_wav();
    }
    public string get_sound_lst_str()
    {
        string result = string.Empty;
        foreach (var item in tableAudio)
        {
            if (item.Value != null )
            {
                result = result + item.Key + "\n";
            }
        }
        return result;
    }

    void Update()
    {
        // Time.frameCount is an int and recoverRate a float, so the remainder is compared as a
        // float. With 900 the release runs every 900th frame.
        if (Time.frameCount % recoverRate == 0)
        {
            releaseNoUseSound();

        }
    }

    void Awake()
    {
        if (g_instance == null)
        {
            g_instance = this;
        }
    }
    /// <summary>
    /// Clears the table and nulls it.
    /// </summary>
    void OnDestroy()
    {
        tableAudio.Clear();
        tableAudio = null;
    }
}
