#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DraftModels {

  /// <summary>Holder for reflection information generated from DraftModels.proto</summary>
  public static class DraftModelsReflection {
    #region Descriptor
    /// <summary>File descriptor for DraftModels.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Parsers, JSON formatting and any gRPC service that references these messages reach their
      // schema through this property, so it must stay public and static.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor; it is never null once the class has been
    /// initialized.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The static constructor runs once, before the first access to Descriptor, so the descriptor
    /// is built lazily and shared by every message type in this file.
    /// </summary>
    static DraftModelsReflection() {
      // The base64 text is the serialized file descriptor and must be kept byte for byte as
      // produced, since any edit changes the schema that FromGeneratedCode parses and validates.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFEcmFmdE1vZGVscy5wcm90bxILRHJhZnRNb2RlbHMaHmdvb2dsZS9wcm90",
            "b2J1Zi93cmFwcGVycy5wcm90bxofZ29vZ2xlL3Byb3RvYnVmL3RpbWVzdGFt",
            "cC5wcm90bxoLRW51bXMucHJvdG8aDENvbW1vbi5wcm90byLDAwoMUGlja0Jh",
            "bk1vZGVsEi8KFEZpcnN0VXNlckZpcnN0Q2FzdGxlGAEgASgOMhEuRW51bXMu",
            "Q2FzdGxlVHlwZRIwChVGaXJzdFVzZXJTZWNvbmRDYXN0bGUYAiABKA4yES5F",
            "bnVtcy5DYXN0bGVUeXBlEigKDUZpcnN0VXNlckJhbnMYAyADKA4yES5FbnVt",
            "cy5DYXN0bGVUeXBlEjAKFVNlY29uZFVzZXJGaXJzdENhc3RsZRgEIAEoDjIR",
            "LkVudW1zLkNhc3RsZVR5cGUSMQoWU2Vjb25kVXNlclNlY29uZENhc3RsZRgF",
            "IAEoDjIRLkVudW1zLkNhc3RsZVR5cGUSKQoOU2Vjb25kVXNlckJhbnMYBiAD",
            "KA4yES5FbnVtcy5DYXN0bGVUeXBlEjEKDEFjdGl2ZVVzZXJJZBgHIAEoCzIb",
            "Lmdvb2dsZS5wcm90b2J1Zi5JbnQ2NFZhbHVlEjAKFUZpcnN0VXNlclBpY2tl",
            "ZENhc3RsZRgIIAEoDjIRLkVudW1zLkNhc3RsZVR5cGUSMQoWU2Vjb25kVXNl",
            "clBpY2tlZENhc3RsZRgJIAEoDjIRLkVudW1zLkNhc3RsZVR5cGUixAIKD0Jh",
            "cmdhaW5pbmdNb2RlbBImCgtGaXJzdENhc3RsZRgBIAEoDjIRLkVudW1zLkNh",
            "c3RsZVR5cGUSJwoMU2Vjb25kQ2FzdGxlGAIgASgOMhEuRW51bXMuQ2FzdGxl",
            "VHlwZRIUCgxGaXJzdFVzZXJCZXQYAyABKAMSFQoNU2Vjb25kVXNlckJldBgE",
            "IAEoAxIxCgxBY3RpdmVVc2VySWQYBSABKAsyGy5nb29nbGUucHJvdG9idWYu",
            "SW50NjRWYWx1ZRInCgxUYXJnZXRDYXN0bGUYBiABKA4yES5FbnVtcy5DYXN0",
            "bGVUeXBlEioKD0ZpcnN0VXNlckNob2ljZRgHIAEoDjIRLkVudW1zLkNhc3Rs",
            "ZVR5cGUSKwoQU2Vjb25kVXNlckNob2ljZRgIIAEoDjIRLkVudW1zLkNhc3Rs",
            "ZVR5cGUiawoOU3RyaWtlb3V0TW9kZWwSJgoFUGFpcnMYASADKAsyFy5EcmFm",
            "dE1vZGVscy5DYXN0bGVQYWlyEjEKDEFjdGl2ZVVzZXJJZBgCIAEoCzIbLmdv",
            "b2dsZS5wcm90b2J1Zi5JbnQ2NFZhbHVlIn8KCkNhc3RsZVBhaXISDgoGTnVt",
            "YmVyGAEgASgDEiYKC0ZpcnN0Q2FzdGxlGAIgASgOMhEuRW51bXMuQ2FzdGxl",
            "VHlwZRInCgxTZWNvbmRDYXN0bGUYAyABKA4yES5FbnVtcy5DYXN0bGVUeXBl",
            "EhAKCElzQmFubmVkGAQgASgIIuwBCg1Vc2VyU2VsZWN0aW9uEiUKCURyYWZ0",
            "VHlwZRgBIAEoDjIQLkVudW1zLkRyYWZ0VHlwZUgAEikKDEJhbm5lZENhc3Rs",
            "ZRgCIAEoDjIRLkVudW1zLkNhc3RsZVR5cGVIABIpCgxQaWNrZWRDYXN0bGUY",
            "AyABKA4yES5FbnVtcy5DYXN0bGVUeXBlSAASFgoMQmFubmVkUGFpcklkGAQg",
            "ASgDSAASLAoPUHJlZmVycmVkQ2FzdGxlGAUgASgOMhEuRW51bXMuQ2FzdGxl",
            "VHlwZUgAEg0KA0JldBgGIAEoA0gAQgkKB01lc3NhZ2UihQEKDEdhbWVDaGF0",
            "SXRlbRIrCgZVc2VySWQYASABKAsyGy5nb29nbGUucHJvdG9idWYuSW50NjRW",
            "YWx1ZRIMCgROYW1lGAIgASgJEgwKBFRleHQYAyABKAkSLAoIRGF0ZVRpbWUY",
            "BCABKAsyGi5nb29nbGUucHJvdG9idWYuVGltZXN0YW1wIpkBCglVc2VyTW9k",
            "ZWwSDgoGVXNlcklkGAEgASgDEhAKCFVzZXJOYW1lGAIgASgJEiUKCkNhc3Rs",
            "ZVR5cGUYAyABKA4yES5FbnVtcy5DYXN0bGVUeXBlEi4KCVN0YXJ0R29sZBgE",
            "IAEoCzIbLmdvb2dsZS5wcm90b2J1Zi5JbnQ2NFZhbHVlEhMKC0lzRmlyc3RV",
            "c2VyGAUgASgIIvwECglHYW1lU3RhdGUSJwoLR2FtZVZlcnNpb24YASABKA4y",
            "Ei5FbnVtcy5HYW1lVmVyc2lvbhIlCgpNYXBWZXJzaW9uGAIgASgOMhEuRW51",
            "bXMuTWFwVmVyc2lvbhIvCg9BbW91bnRPZlBsYXllcnMYAyABKA4yFi5FbnVt",
            "cy5BbW91bnRPZlBsYXllcnMSIQoGU3RhdHVzGAQgASgOMhEuRW51bXMuR2Ft",
            "ZVN0YXR1cxIpCglGaXJzdFVzZXIYCiABKAsyFi5EcmFmdE1vZGVscy5Vc2Vy",
            "TW9kZWwSKgoKU2Vjb25kVXNlchgLIAEoCzIWLkRyYWZ0TW9kZWxzLlVzZXJN",
            "b2RlbBIpCglUaGlyZFVzZXIYDCABKAsyFi5EcmFmdE1vZGVscy5Vc2VyTW9k",
            "ZWwSKgoKRm91cnRoVXNlchgNIAEoCzIWLkRyYWZ0TW9kZWxzLlVzZXJNb2Rl",
            "bBIjCglEcmFmdFR5cGUYFSABKA4yEC5FbnVtcy5EcmFmdFR5cGUSLAoSRmly",
            "c3RVc2VyRHJhZnRUeXBlGBYgASgOMhAuRW51bXMuRHJhZnRUeXBlEi0KE1Nl",
            "Y29uZFVzZXJEcmFmdFR5cGUYFyABKA4yEC5FbnVtcy5EcmFmdFR5cGUSLwoM",
            "UGlja0Jhbk1vZGVsGBggASgLMhkuRHJhZnRNb2RlbHMuUGlja0Jhbk1vZGVs",
            "EjUKD0JhcmdhaW5pbmdNb2RlbBgZIAEoCzIcLkRyYWZ0TW9kZWxzLkJhcmdh",
            "aW5pbmdNb2RlbBIzCg5TdHJpa2VvdXRNb2RlbBgaIAEoCzIbLkRyYWZ0TW9k",
            "ZWxzLlN0cmlrZW91dE1vZGVsImsKEFJlY29ubmVjdE1lc3NhZ2USKQoJR2Ft",
            "ZVN0YXRlGAEgASgLMhYuRHJhZnRNb2RlbHMuR2FtZVN0YXRlEiwKCWNoYXRJ",
            "dGVtcxgCIAMoCzIZLkRyYWZ0TW9kZWxzLkdhbWVDaGF0SXRlbSJQChJVc2Vy",
            "U2VsZWN0aW9uRXJyb3ISDwoHTWVzc2FnZRgBIAEoCRIpCglHYW1lU3RhdGUY",
            "AiABKAsyFi5EcmFmdE1vZGVscy5HYW1lU3RhdGUibgoPRmluZEdhbWVSZXF1",
            "ZXN0EicKC0dhbWVWZXJzaW9uGAEgASgOMhIuRW51bXMuR2FtZVZlcnNpb24S",
            "JQoKTWFwVmVyc2lvbhgCIAEoDjIRLkVudW1zLk1hcFZlcnNpb24SCwoDVGFn",
            "GAMgASgJQgJIAWIGcHJvdG8z"));
      // The dependency array must list every file imported by the serialized descriptor, in import
      // order (wrappers, timestamp, Enums, Common); a missing or reordered entry makes descriptor
      // building fail at type initialization.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.WrappersReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, global::Enums.EnumsReflection.Descriptor, global::Common.CommonReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.PickBanModel), global::DraftModels.PickBanModel.Parser, new[]{ "FirstUserFirstCastle", "FirstUserSecondCastle", "FirstUserBans", "SecondUserFirstCastle", "SecondUserSecondCastle", "SecondUserBans", "ActiveUserId", "FirstUserPickedCastle", "SecondUserPickedCastle" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.BargainingModel), global::DraftModels.BargainingModel.Parser, new[]{ "FirstCastle", "SecondCastle", "FirstUserBet", "SecondUserBet", "ActiveUserId", "TargetCastle", "FirstUserChoice", "SecondUserChoice" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.StrikeoutModel), global::DraftModels.StrikeoutModel.Parser, new[]{ "Pairs", "ActiveUserId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.CastlePair), global::DraftModels.CastlePair.Parser, new[]{ "Number", "FirstCastle", "SecondCastle", "IsBanned" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.UserSelection), global::DraftModels.UserSelection.Parser, new[]{ "DraftType", "BannedCastle", "PickedCastle", "BannedPairId", "PreferredCastle", "Bet" }, new[]{ "Message" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.GameChatItem), global::DraftModels.GameChatItem.Parser, new[]{ "UserId", "Name", "Text", "DateTime" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.UserModel), global::DraftModels.UserModel.Parser, new[]{ "UserId", "UserName", "CastleType", "StartGold", "IsFirstUser" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.GameState), global::DraftModels.GameState.Parser, new[]{ "GameVersion", "MapVersion", "AmountOfPlayers", "Status", "FirstUser", "SecondUser", "ThirdUser", "FourthUser", "DraftType", "FirstUserDraftType", "SecondUserDraftType", "PickBanModel", "BargainingModel", "StrikeoutModel" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.ReconnectMessage), global::DraftModels.ReconnectMessage.Parser, new[]{ "GameState", "ChatItems" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.UserSelectionError), global::DraftModels.UserSelectionError.Parser, new[]{ "Message", "GameState" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DraftModels.FindGameRequest), global::DraftModels.FindGameRequest.Parser, new[]{ "GameVersion", "MapVersion", "Tag" }, null, null, null, null)
          }));
    }
    #endregion
  }
}
#endregion Designer generated code
