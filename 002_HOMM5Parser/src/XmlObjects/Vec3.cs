/*
 * Generic three-component vector whose x, y and z all have type T.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class Vec3<T>
    {
        public T x { get; set; }
        public T y { get; set; }
        public T z { get; set; }
    }
}
