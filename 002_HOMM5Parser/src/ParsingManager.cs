/*
 * Runs the requested parsers over one FilesDatabase and collects their outputs into a
 * ParsingResultModel. Each target maps to an empty data-model instance. Through dynamic dispatch,
 * that instance's runtime type picks the matching parser overload from the factory. Each parser's
 * result list is then assigned to the result property for its element type. Targets are processed
 * in the order given.
 */
using System.Collections.Generic;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.Parsers;
using HOMM5.Parser.XmlObjects;
using Microsoft.CSharp.RuntimeBinder;


namespace HOMM5.Parser;

public class ParsingManager : IParsingManager
{
    private readonly IParsersFactory parsersFactory;
    /// <summary>
    /// These instances only drive overload choice by their type. They are created once per manager
    /// and reused on every call.
    /// </summary>
    private readonly Dictionary<ParsingTarget, object> dataTypeByParsingTarget = new()
    {
        { ParsingTarget.Abilities, new AbilityDataModel() },
        { ParsingTarget.Artifacts, new ArtifactDataModel() },
        { ParsingTarget.Creatures, new CreatureDataModel() },
        { ParsingTarget.HeroClasses, new HeroClassDataModel() },
        { ParsingTarget.Heroes, new HeroDataModel() },
        { ParsingTarget.Skills, new SkillDataModel() },
        { ParsingTarget.Spells, new SpellDataModel() },
        { ParsingTarget.TownBuildings, new TownBuildingDataModel() },
    };
    
    public ParsingManager(IParsersFactory parsersFactory)
    {
        this.parsersFactory = parsersFactory;
    }

    public ParsingResultModel Parse(Parsers.Common.FilesDatabase filesDatabase)
    {
        // Passes all eight targets listed in the dictionary.
        return this.Parse(filesDatabase, ParsingTarget.Abilities, ParsingTarget.Artifacts, ParsingTarget.Creatures, ParsingTarget.HeroClasses, ParsingTarget.Heroes, ParsingTarget.Skills,
            ParsingTarget.Spells, ParsingTarget.TownBuildings);
    }

    public ParsingResultModel Parse(Parsers.Common.FilesDatabase filesDatabase, params ParsingTarget[] parsingTargets)
    {
        var parsingResultModel = new ParsingResultModel();
        // Unknown targets and null parsers are skipped without error. A repeated target is parsed
        // again and overwrites the earlier list.
        foreach (var target in parsingTargets)
        {
            if (dataTypeByParsingTarget.TryGetValue(target, out var outputModel))
            {
                // Casting to dynamic moves overload resolution to run time, so GetParser is chosen
                // by the concrete model type rather than by object.
                dynamic parser = parsersFactory.GetParser((dynamic)outputModel);
                if (parser != null)
                {
                    var models = parser.Parse(filesDatabase);
                    FillResultModel(parsingResultModel, models);
                }
            }
        }
        return parsingResultModel;
    }

    private static void FillResultModel(ParsingResultModel parsingResultModel, dynamic models)
    {
        if (models == null)
        {
            return;
        }

        // Type patterns are matched against the list's runtime type. Any other result type is
        // ignored, and that property keeps its previous value.
        switch (models)
        {
            case List<AbilityDataModel>:
                parsingResultModel.Abilities = models;
                break;
            case List<ArtifactDataModel>:
                parsingResultModel.Artifacts = models;
                break;
            case List<CreatureDataModel>:
                parsingResultModel.Creatures = models;
                break;
            case List<HeroClassDataModel>:
                parsingResultModel.HeroClasses = models;
                break;
            case List<HeroDataModel>:
                parsingResultModel.Heroes = models;
                break;
            case List<SkillDataModel>:
                parsingResultModel.Skills = models;
                break;
            case List<SpellDataModel>:
                parsingResultModel.Spells = models;
                break;
            case List<TownBuildingDataModel>:
                parsingResultModel.TownBuildings = models;
                break;
        }
    }
}
