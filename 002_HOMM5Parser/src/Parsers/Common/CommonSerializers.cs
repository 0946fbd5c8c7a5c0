/*
 * Keeps one XmlSerializer for Texture, created when the class is first initialized.
 */
using HOMM5.Parser.XmlObjects;
using System.Xml.Serialization;

namespace HOMM5.Parser.Parsers.Common
{
    public static class CommonSerializers
    {
        public static XmlSerializer Texture = new(typeof(Texture));
    }
}
