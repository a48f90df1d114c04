// Stand-in for the Unity engine (UnityEngine): Random, the engine's seeded random number source.
namespace UnityEngine
{
    public static class Random
    {
        private static int s_Seed = System.Environment.TickCount;
        private static System.Random s_Rng = new System.Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        // A float in [0, 1], both ends included.
        public static float value { get { return (float)(s_Rng.Next(0, 0x1000001) / (double)0x1000000); } }

        // Floats: min and max both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // Ints: min included, max excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(s_Rng.NextDouble() * ((long)max - min));
            return max + 1 + (int)(s_Rng.NextDouble() * ((long)min - max));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Rng.NextDouble() * System.Math.PI * 2.0;
                double r = System.Math.Sqrt(s_Rng.NextDouble());
                return new Vector2((float)(System.Math.Cos(angle) * r), (float)(System.Math.Sin(angle) * r));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do { p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (p.sqrMagnitude > 1f);
                return p;
            }
        }
    }
}
