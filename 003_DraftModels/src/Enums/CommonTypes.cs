#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Enums {

  #region Enums
  /// <summary>
  /// The numbers, not the C# names, go on the wire. Changing or reusing a value breaks data
  /// exchanged between client and server.
  /// </summary>
  public enum GameVersion {
    /// <summary>
    /// In proto3 the zero member is the default, so an unset field reads back as Initial.
    /// </summary>
    [pbr::OriginalName("Initial")] Initial = 0,
    [pbr::OriginalName("Universe")] Universe = 1,
    [pbr::OriginalName("TE")] Te = 2,
    [pbr::OriginalName("RMGAdvanced")] Rmgadvanced = 3,
    /// <summary>
    /// Values jump from 3 to 10. Any new edition needs a number not used here.
    /// </summary>
    [pbr::OriginalName("RW")] Rw = 10,
    [pbr::OriginalName("XRta")] Xrta = 11,
    [pbr::OriginalName("Rta")] Rta = 12,
    [pbr::OriginalName("HRta")] Hrta = 13,
    [pbr::OriginalName("FRFB")] Frfb = 14,
  }

  /// <summary>Game status.</summary>
  public enum GameStatus {
    /// <summary>
    /// An unset status reads as Initializing. Only the named members are defined, so new stages
    /// need fresh numbers rather than renumbering.
    /// </summary>
    [pbr::OriginalName("Initializing")] Initializing = 0,
    [pbr::OriginalName("DraftTypeVote")] DraftTypeVote = 1,
    [pbr::OriginalName("PickBanVote")] PickBanVote = 2,
    [pbr::OriginalName("BargainingVote")] BargainingVote = 3,
    [pbr::OriginalName("StrikeoutVote")] StrikeoutVote = 4,
    [pbr::OriginalName("InProgress")] InProgress = 5,
    [pbr::OriginalName("WaitingForResult")] WaitingForResult = 6,
    [pbr::OriginalName("Finished")] Finished = 7,
    [pbr::OriginalName("Canceled")] Canceled = 8,
  }

  /// <summary>Type of the draft.</summary>
  public enum DraftType {
    /// <summary>
    /// None is the zero default, so a message that never set a draft type reports None.
    /// </summary>
    [pbr::OriginalName("None")] None = 0,
    [pbr::OriginalName("FullRandom")] FullRandom = 1,
    [pbr::OriginalName("PickBan")] PickBan = 2,
    [pbr::OriginalName("Bargaining")] Bargaining = 3,
    [pbr::OriginalName("Strikeout")] Strikeout = 4,
  }

  /// <summary>Type of the map.</summary>
  public enum MapVersion {
    /// <summary>
    /// OriginalName keeps the proto spelling, for example "Any2p" for Any2P. JSON and reflection
    /// use that spelling, so it must not change with the C# name.
    /// </summary>
    [pbr::OriginalName("Any")] Any = 0,
    [pbr::OriginalName("Any2p")] Any2P = 1,
    [pbr::OriginalName("Any3p")] Any3P = 2,
    [pbr::OriginalName("Any4p")] Any4P = 3,
    /// <summary>
    /// 4 is not assigned. 106 is also skipped between Maze and Rainbow.
    /// </summary>
    [pbr::OriginalName("Miniverse")] Miniverse = 5,
    [pbr::OriginalName("Nebula")] Nebula = 6,
    [pbr::OriginalName("Pulsar")] Pulsar = 7,
    [pbr::OriginalName("Lyra")] Lyra = 8,
    [pbr::OriginalName("Nova")] Nova = 9,
    [pbr::OriginalName("UniverseDefault")] UniverseDefault = 10,
    [pbr::OriginalName("Flux")] Flux = 11,
    [pbr::OriginalName("UniverseContact")] UniverseContact = 12,
    [pbr::OriginalName("Eclipse")] Eclipse = 13,
    [pbr::OriginalName("Axis")] Axis = 14,
    [pbr::OriginalName("GalaxyFFA1vs1")] GalaxyFfa1Vs1 = 15,
    [pbr::OriginalName("Triad1vs1")] Triad1Vs1 = 16,
    [pbr::OriginalName("Solar1vs1")] Solar1Vs1 = 17,
    [pbr::OriginalName("Infinity")] Infinity = 18,
    [pbr::OriginalName("Hydras")] Hydras = 19,
    [pbr::OriginalName("Plasma")] Plasma = 20,
    /// <summary>
    /// Members are numbered in bands: 51–53, 61–64, 100–109 and 131–132.
    /// </summary>
    [pbr::OriginalName("Solar1vs1vs1")] Solar1Vs1Vs1 = 51,
    [pbr::OriginalName("Triad1vs1vs1")] Triad1Vs1Vs1 = 52,
    [pbr::OriginalName("GalaxyFFA1vs1vs1")] GalaxyFfa1Vs1Vs1 = 53,
    [pbr::OriginalName("Union2vs2")] Union2Vs2 = 61,
    [pbr::OriginalName("Galaxy2vs2")] Galaxy2Vs2 = 62,
    [pbr::OriginalName("Wormhole2vs2")] Wormhole2Vs2 = 63,
    [pbr::OriginalName("GalaxyFFA2vs2")] GalaxyFfa2Vs2 = 64,
    [pbr::OriginalName("Crown")] Crown = 100,
    [pbr::OriginalName("JebusV5")] JebusV5 = 101,
    [pbr::OriginalName("Lethos")] Lethos = 102,
    [pbr::OriginalName("M3")] M3 = 103,
    [pbr::OriginalName("Mask")] Mask = 104,
    [pbr::OriginalName("Maze")] Maze = 105,
    [pbr::OriginalName("Rainbow")] Rainbow = 107,
    [pbr::OriginalName("Spider")] Spider = 108,
    [pbr::OriginalName("Sun")] Sun = 109,
    [pbr::OriginalName("Spiral4P")] Spiral4P = 131,
    [pbr::OriginalName("Tie4P")] Tie4P = 132,
  }

  /// <summary>Type of the castle.</summary>
  public enum CastleType {
    [pbr::OriginalName("Undefined")] Undefined = 0,
    [pbr::OriginalName("Humans")] Humans = 1,
    [pbr::OriginalName("Inferno")] Inferno = 2,
    [pbr::OriginalName("Necropolis")] Necropolis = 3,
    [pbr::OriginalName("Elves")] Elves = 4,
    [pbr::OriginalName("Liga")] Liga = 5,
    [pbr::OriginalName("Mages")] Mages = 6,
    [pbr::OriginalName("Dwarfs")] Dwarfs = 7,
    [pbr::OriginalName("Horde")] Horde = 8,
  }

  /// <summary>Amount of the players.</summary>
  public enum AmountOfPlayers {
    /// <summary>
    /// The numeric value is not the player count. Two is 1 and Four is 3, so converting with (int)
    /// gives the count minus one.
    /// </summary>
    [pbr::OriginalName("Null")] Null = 0,
    [pbr::OriginalName("Two")] Two = 1,
    [pbr::OriginalName("Three")] Three = 2,
    [pbr::OriginalName("Four")] Four = 3,
  }

  /// <summary>Type of resource file.</summary>
  public enum FileType {
    /// <summary>
    /// ClientApp is the zero default, so an unset file type reads as ClientApp.
    /// </summary>
    [pbr::OriginalName("ClientApp")] ClientApp = 0,
    [pbr::OriginalName("VPNClient")] Vpnclient = 1,
    /// <summary>
    /// Files are numbered in blocks of ten per edition, for example RW 20–23 and TE 70–74. 62 is
    /// not assigned.
    /// </summary>
    [pbr::OriginalName("UniverseExe")] UniverseExe = 10,
    [pbr::OriginalName("UniversePak")] UniversePak = 11,
    [pbr::OriginalName("UniverseDescription")] UniverseDescription = 12,
    [pbr::OriginalName("UniversePatchDescription")] UniversePatchDescription = 13,
    [pbr::OriginalName("RwExe")] RwExe = 20,
    [pbr::OriginalName("RwMap")] RwMap = 21,
    [pbr::OriginalName("RwDescription")] RwDescription = 22,
    [pbr::OriginalName("RwPatchDescription")] RwPatchDescription = 23,
    [pbr::OriginalName("XRtaExe")] XrtaExe = 30,
    [pbr::OriginalName("XRtaMap")] XrtaMap = 31,
    [pbr::OriginalName("XRtaDescription")] XrtaDescription = 32,
    [pbr::OriginalName("RtaExe")] RtaExe = 40,
    [pbr::OriginalName("RtaMap")] RtaMap = 41,
    [pbr::OriginalName("RtaDescription")] RtaDescription = 42,
    [pbr::OriginalName("HRtaExe")] HrtaExe = 50,
    [pbr::OriginalName("HRtaMap")] HrtaMap = 51,
    [pbr::OriginalName("HRtaDescription")] HrtaDescription = 52,
    [pbr::OriginalName("AshaClient")] AshaClient = 53,
    [pbr::OriginalName("RmgAdvancedPack")] RmgAdvancedPack = 61,
    [pbr::OriginalName("RmgAdvancedDescription")] RmgAdvancedDescription = 63,
    [pbr::OriginalName("TeExe")] TeExe = 70,
    [pbr::OriginalName("TePak")] TePak = 71,
    [pbr::OriginalName("TeDescription")] TeDescription = 72,
    [pbr::OriginalName("TePatcher")] TePatcher = 73,
    [pbr::OriginalName("TeMapGenerator")] TeMapGenerator = 74,
    [pbr::OriginalName("FrfbMap")] FrfbMap = 80,
    [pbr::OriginalName("FrfbDescription")] FrfbDescription = 81,
  }

  #endregion Enums

}

#endregion Designer generated code
