/*
 * Scales the intensity and HSV color of listed lights by percentage factors: Go multiplies and
 * Revert divides by the same factors. Revert undoes Go only when the factors are unchanged between
 * the two calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary> 批量修改目标灯的强度和颜色的工具 </summary>
    [ExecuteInEditMode, AddComponentMenu("PelvoTia Component/LightTool_ForArtist")]
    public class LightTool_ForArtist : MonoBehaviour
    {
        public enum CType { RGB, HSV }
        [HideInInspector]
        public CType colortype;

        /// <summary>
        /// 目标灯
        /// </summary>
        public List<Light> lights = new List<Light>();

        [Range(0, 2)]
        public float IntensityPercent = 1;
        [HideInInspector]
        public float ColorHPercent = 1;
        [Range(0, 2)]
        public float ColorSPercent = 1;
        [Range(0, 2)]
        public float ColorVPercent = 1;
        [HideInInspector]
        public Color targetColor;
        [HideInInspector]
        public int offsetR;
        [HideInInspector]
        public int offsetG;
        [HideInInspector]
        public int offsetB;
        [HideInInspector]
        public int offsetH;
        [HideInInspector]
        public int offsetS;
        [HideInInspector]
        public int offsetV;

        /// <summary>按比例修改所有目标灯</summary>
        public void Go()
        {
            // Destroyed entries are dropped first, so the logged count is the number of lights
            // actually changed.
            lights.RemoveAll(l => l == null);
            foreach (var l in lights)
            {
                l.intensity *= IntensityPercent;

                float h, s, v;
                Color.RGBToHSV(l.color, out h, out s, out v);
                // ColorHPercent is hidden in the inspector and defaults to 1, so hue stays as it
                // is. Saturation 0.5 with ColorSPercent 1.2 becomes 0.6.
                h *= ColorHPercent;
                s *= ColorSPercent;
                v *= ColorVPercent;
                l.color = Color.HSVToRGB(h, s, v);
            }
            Debug.Log("对" + lights.Count + "个灯操作成功！");
        }

        /// <summary>按比例反向还原所有目标灯</summary>
        public void Revert()
        {
            lights.RemoveAll(l => l == null);
            foreach (var l in lights)
            {
                // This divides by the current factors: an intensity of 1.5 after Go at 1.5 returns
                // to 1.
                l.intensity /= IntensityPercent;

                float h, s, v;
                Color.RGBToHSV(l.color, out h, out s, out v);
                h /= ColorHPercent;
                s /= ColorSPercent;
                v /= ColorVPercent;
                l.color = Color.HSVToRGB(h, s, v);
            }
            Debug.Log("还原了" + lights.Count + "个灯！");
        }

    }
}
