/*
 * Plays one AudioSource at a base volume times the category volume that CSoundsManager.getVolume
 * returns for soundType. Awake takes the source's own volume as the base. Because the base is
 * stored apart from the applied volume, calling resetVolume again never multiplies the factor in
 * twice. Nothing here reacts to a volume change by itself, so each player needs resetVolume
 * afterwards.
 */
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

    float m_baseVolume = 1f;   // 本声音的音量: 资源自带, 或 setVolume 所设

    void Awake()
    {
        if (audioSource == null)
            audioSource = GetComponent<AudioSource>();
        // Without an AudioSource the base stays 1, and play, stop and the volume methods do
        // nothing.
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

    // 设定本声音的音量; 实际音量再乘以全局/分类音量
    public void setVolume(float value)
    {
        m_baseVolume = value;
        resetVolume();
    }

    // 按当前全局/分类音量重新计算
    public void resetVolume()
    {
        // For example, a base of 0.8 and a category volume of 0.5 give 0.4.
        if (audioSource != null)
            audioSource.volume = m_baseVolume * CSoundsManager.getVolume(soundType);
    }
}
