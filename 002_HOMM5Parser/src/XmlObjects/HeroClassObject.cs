/*
 * Hero-class table entry: an ID string with its inline HeroClass record.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class HeroClassObject
    {
        public string ID { get; set; }

        public HeroClass obj { get; set; }
    }
}
