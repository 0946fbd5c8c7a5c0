namespace HOMM5.Parser.Parsers
{
    /// <summary>
    /// Picks the parser whose models are of the argument's type.
    /// </summary>
    public interface IParsersFactory
    {
        IParser<T> GetParser<T>(T type);
    }
}
