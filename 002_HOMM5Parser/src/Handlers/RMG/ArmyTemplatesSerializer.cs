/*
 * Builds an XML group of random map army templates and saves it as an .xdb file. Each template
 * becomes an Item with an inline href and a numbered id, and holds its creature stacks with their
 * coefficients plus its minimum and maximum power. The output goes to the working directory, with
 * the bin\Debug\net6.0 segment removed from that path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.Handlers.RMG;

public class ArmyTemplatesSerializer
{
    public void Run(List<RmgArmyTemplate> templates)
    {
        // Incremented inside the query when XElement enumerates it, so ids run rmgcustomarmy_1,
        // rmgcustomarmy_2 and so on, in the order of the templates.
        var count = 0;
        var document = new XDocument(
            new XElement(
                "RMGSimpleCustomArmyTemplateGroup",
                new XElement(
                    "Templates",
                    from template in templates
                    select new XElement(
                        "Item",
                        new XAttribute("href", "#n:inline(RMGSimpleCustomArmyTemplate)"),
                        new XAttribute("id", $"rmgcustomarmy_{++count}"),
                        new XElement(
                            "RMGSimpleCustomArmyTemplate",
                            new XElement(
                                "Stacks",
                                from stack in template.Stacks
                                select new XElement(
                                    "Item",
                                    new XElement("Creature", stack.Creature),
                                    new XElement("Coef", stack.Coef))),
                            new XElement("MinPower", template.MinPower),
                            new XElement("MaxPower", template.MaxPower))))));


        // Removes that literal segment only; a path that does not contain it is used unchanged.
        var dir = Directory.GetCurrentDirectory().Replace("bin\\Debug\\net6.0", string.Empty);
        document.Save(Path.Combine(dir, "TestTemplateGroup.(RMGSimpleCustomArmyTemplateGroup).xdb"));
    }
}
