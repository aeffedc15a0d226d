/*
 * Sets up a cut's four stage lights (one point, two spots and one directional), each as a
 * ValueData with an on-switch, strength, range, cone angle, position, rotation and color.
 */
using System;

namespace AvgSystem
{
    /// <summary>
    /// ステージのライト4灯
    /// </summary>
    [Serializable]
    public class avgViewLightData
    {
        [Serializable]
        public class ValueData
        {
            /// <summary>
            /// Each light starts switched off, with intensity 1, range 10 and angle 30.
            /// </summary>
            public bool enable = false;
            public float intensity = 1f;
            public float range = 10f;
            public float angle = 30f;
            public Vector3Serializer position = new Vector3Serializer();
            public Vector3Serializer rotation = new Vector3Serializer();
            public ColorSerializer color = new ColorSerializer();
        }

        public ValueData point = new ValueData();
        public ValueData spotL = new ValueData();
        public ValueData spotR = new ValueData();
        public ValueData direct = new ValueData();
    }
}
