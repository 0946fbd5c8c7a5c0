using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.Parsers.Common
{
    /// <summary>
    /// Follow a link found in a game file to the text or image it names. A link may be absolute
    /// or relative to the folder of its container file, in any case.
    /// </summary>
    public static class CommonGenerators
    {
        /// <summary>
        /// The store key and the text of the linked file, or two nulls when it is missing.
        /// </summary>
        public static (string? fileKey, string? fileText) TextFileFromKey(this string key, FilesDatabase database, string container)
        {
            var fileKey = database.GetActualKey(key, container);
            return fileKey == null ? (null, null) : (fileKey, database.GetTextFile(fileKey));
        }

        /// <summary>
        /// Reads the linked Texture file (its pointer already cut off) and returns the store key
        /// and the bytes of the .dds file that its DestName names, relative to the texture file.
        /// Two nulls when either file is missing.
        /// </summary>
        public static (string? fileName, byte[]? data) ImageFileFromKey(this string key, FilesDatabase database, string container)
        {
            var textureKey = database.GetActualKey(key, container);
            if (textureKey == null)
            {
                return (null, null);
            }

            var texture = (Texture)CommonSerializers.Texture.Deserialize(new StringReader(database.GetTextFile(textureKey)!))!;
            var imageKey = texture.DestName?.href == null ? null : database.GetActualKey(texture.DestName.href, textureKey);
            return imageKey == null ? (null, null) : (imageKey, database.GetBinaryFile(imageKey));
        }
    }
}
