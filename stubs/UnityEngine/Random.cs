// Stand-in for the Unity engine's UnityEngine.Random, on System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// A float in [0, 1], both ends included.
        /// </summary>
        public static float value
        {
            get { lock (_random) { return (float)_random.Next(0x1000001) / 0x1000000; } }
        }

        /// <summary>
        /// An int from min included to max excluded; min when the range is empty.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            lock (_random)
            {
                return _random.Next(min, max);
            }
        }

        /// <summary>
        /// A point inside the sphere of radius 1, uniformly distributed.
        /// </summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        /// <summary>
        /// A float from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
