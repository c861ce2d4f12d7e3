/*
 * Adds scaled frame time each Update and destroys its own GameObject once duration seconds have
 * passed.
 */
using UnityEngine;

/**
 * duration 秒后销毁所在的物件
 */
public class SampleDestory : MonoBehaviour
{
    public float duration = 5f;

    float m_time = 0;

    void Update()
    {
        m_time += Time.deltaTime;
        if (m_time >= duration)
        {
            Destroy(gameObject);
            enabled = false;
        }
    }
}
