/*
 * Pair of magic element values, first and second, copied into creature models.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class MagicElement
    {
        public MagicElementType First { get; set; }
        public MagicElementType Second { get; set; }
    }
}
