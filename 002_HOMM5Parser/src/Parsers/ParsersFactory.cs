/*
 * Maps a data model type to a new parser instance for that type.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers.Common;

namespace HOMM5.Parser.Parsers
{
    public class ParsersFactory : IParsersFactory
    {
        /// <summary>
        /// The choice depends only on the type argument T. The argument's value matters only in
        /// that a null value makes GetType throw before any match. Example: GetParser(new
        /// SpellDataModel()) returns a new SpellParser, and each call creates a fresh instance.
        /// Because typeof(T) has already been matched, each as-cast yields the requested parser.
        /// Any other T throws NotImplementedException naming the type.
        /// </summary>
        public IParser<T> GetParser<T>(T type)
        {
            var parsedType = type!.GetType();

            IParser<T> result = parsedType switch
            {
                not null when typeof(T) == typeof(AbilityDataModel) => new AbilityParser() as IParser<T>,
                not null when typeof(T) == typeof(ArtifactDataModel) => new ArtifactParser() as IParser<T>,
                not null when typeof(T) == typeof(CreatureDataModel) => new CreatureParser() as IParser<T>,
                not null when typeof(T) == typeof(HeroClassDataModel) => new HeroClassParser() as IParser<T>,
                not null when typeof(T) == typeof(HeroDataModel) => new HeroParser() as IParser<T>,
                not null when typeof(T) == typeof(SkillDataModel) => new SkillParser() as IParser<T>,
                not null when typeof(T) == typeof(SpellDataModel) => new SpellParser() as IParser<T>,
                not null when typeof(T) == typeof(TownBuildingDataModel) => new TownBuildingParser() as IParser<T>,
                _ => throw new NotImplementedException($"Parser for type {typeof(T).Name} is not implemented"),
            };

            return result;
        }
    }
}
