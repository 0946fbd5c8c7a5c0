/*
 * Point light with an integer radius, an integer position and a float colour; both vectors start
 * as empty instances.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class PointLight
    {
        public int Radius { get; set; }
        public Vec3<int> Pos { get; set; } = new Vec3<int>();
        public Vec3<float> Color { get; set; } = new Vec3<float>();
    }
}
