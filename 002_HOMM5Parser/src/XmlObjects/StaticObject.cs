namespace HOMM5.Parser.XmlObjects
{

}
