/*
 * Texture document shape, holding only a file reference to its destination name.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class Texture
    {
        public FileRef DestName { get; set; }
    }
}
