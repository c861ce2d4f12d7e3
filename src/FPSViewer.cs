/*
 * Draws an FPS label, recomputed every delata frames from the unscaled frame time; a 0.02 s frame
 * shows 50.
 */
using UnityEngine;
using System;


public class FPSViewer : MonoBehaviour
{
    private int _fps = 0;
    private int lastTime;

    public Rect rect = new Rect(0f, 0f, 120f, 20f);

    public int delata = 30;

    void Awake()
    {
        lastTime = Environment.TickCount;
    }

	void Update ()
    {
        if (Time.frameCount % delata == 0)
        {
            _fps = (int)(1f / Time.unscaledDeltaTime);
        }
    }

    void OnGUI()
    {
        GUI.Label(rect, "FPS: " + _fps);
    }
}
