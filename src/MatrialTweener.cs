/*
 * Nests a tween record holding a material, a duration, start and end floats and colors, elapsed
 * time, a done flag and a callback.
 */
using UnityEngine;

public class MatrialTweener : MonoBehaviour
{
    void Update()
    {

    }

    class NodeTween
    {
        private Material m_mat;                             // 修改的材质

        private float duration;                             // 持续时间
        private float source_value;
        private float target_value;
        private Color source_color;
        private Color target_color;


        private float buf_time;
        public bool isOver;

        private EVENT_ELEMENT callBack;                      // 回调
    }
}
