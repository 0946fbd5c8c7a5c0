/*
 * A trigger holding one System.Action delegate in its Action property.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class Trigger
    {
        public System.Action Action { get; set; }
    }
}
