/*
 * Hands out spaced positions for producer rigs. GenPosition lays the counter out on a 30 by 30
 * grid per layer, with cells 2000 units apart, and then advances it.
 */
using UnityEngine;

namespace Framework
{
    public static class PhotoProducerCounter
    {
        public static int GetCounter()
        {
            return counter;
        }

        public static Vector3 GenPosition()
        {
            // Counter 931 gives x 1, y 1 and z 1, so the position is (2000, 2000, 2000). Past
            // 27000 the counter restarts at -27000, and C#'s truncating division then gives
            // negative coordinates.
            int counter1 = counter % MaxDiemensionLength;
            int counter2 = (counter / MaxDiemensionLength) % MaxDiemensionLength;
            int counter3 = counter / Diemension2;
            Vector3 pos = new Vector3(counter1, counter2, counter3) * CameraDistance;
            ++counter;
            if (counter > Diemension3)
            {
                counter = -Diemension3;
            }
            return pos;
        }
        private const int MaxDiemensionLength = 30;
        private const int CameraDistance = 2000;
        private const int Diemension1 = 30;
        private const int Diemension2 = 900;
        private const int Diemension3 = 27000;

        private static int counter = 1;
    }
}
