using UnityEngine;

/**
 * 声音物件上的播放组件; 音量按 CSoundsManager 的全局音量与分类音量计算
 */
public class SoundPlayer : MonoBehaviour
{
    public enum SoundType
    {
        SOUND,
        MUSIC,
    }

    public SoundType soundType = SoundType.SOUND;
    public AudioSource audioSource;

    float m_baseVolume = 1f;   // 资源自带的音量

    void Awake()
    {
        if (audioSource == null)
            audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
            m_baseVolume = audioSource.volume;
        resetVolume();
    }

    public bool isPlay
    {
        get { return audioSource != null && audioSource.isPlaying; }
    }

    public void play()
    {
        if (audioSource != null)
            audioSource.Play();
    }

    public void stop()
    {
        if (audioSource != null)
            audioSource.Stop();
    }

    // 直接设定最终音量
    public void setVolume(float value)
    {
        if (audioSource != null)
            audioSource.volume = value;
    }

    // 按当前全局/分类音量重新计算
    public void resetVolume()
    {
        setVolume(m_baseVolume * CSoundsManager.getVolume(soundType));
    }
}
