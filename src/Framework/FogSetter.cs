/*
 * Sets the scene's global fog from an int mode, a color string and two numbers, and switches fog
 * off for mode 0 or below.
 */
using UnityEngine;

namespace Framework
{
    public static class FogSetter
    {
        /// <param name="mode">雾效模式0=关闭，1=线性，2=指数，3=指数平方</param>
        /// <param name="colorStr">颜色字符串……</param>
        /// <param name="param1">线性模式下是起始距离，指数模式下是密度</param>
        /// <param name="param2">线性模式下是结束距离</param>
        public static void SetFog(int mode, string colorStr, float param1, float param2)
        {
            if (mode > 0)
            {
                RenderSettings.fog = true;
                // The int is cast straight to FogMode, where 1, 2 and 3 are Linear, Exponential
                // and ExponentialSquared. Linear uses param1 and param2 as start and end distance;
                // the other modes use param1 as density and ignore param2.
                if ((RenderSettings.fogMode = (FogMode)mode) == FogMode.Linear)
                {
                    RenderSettings.fogStartDistance = param1;
                    RenderSettings.fogEndDistance = param2;
                }
                else
                {
                    RenderSettings.fogDensity = param1;
                }
                Color c;
                // If the string does not parse as an HTML color such as #RRGGBB, the previous fog
                // color is kept.
                bool isSucceed = ColorUtility.TryParseHtmlString(colorStr, out c);
                if (isSucceed)
                {
                    RenderSettings.fogColor = c;
                }
            }
            else
            {
                RenderSettings.fog = false;
            }
        }
    }
}
