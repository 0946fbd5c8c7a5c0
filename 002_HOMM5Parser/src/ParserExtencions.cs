/*
 * Helpers that clean up strings from the game data and classify creatures. FixStringLeadingBytes
 * strips a leading byte-order mark. It can then split the text into text and tag tokens and
 * rewrite the angle-bracket markup into HTML font and paragraph tags. RemoveHommTags deletes every
 * such tag outright instead. Both methods use the same lazy tag regex. GetGrade turns a creature's
 * BaseCreature and PairCreature values into a small number.
 */
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using HOMM5.Parser.DataModels;

public static class ParserExtencions
{
    /// <summary>
    /// The match is lazy, so "&lt;a&gt;x&lt;b&gt;" gives two tags rather than one span. The '.'
    /// does not match '\n', so a tag never spans a line break.
    /// </summary>
    private static readonly Regex tagRegex = new Regex(@"<.*?>");
    public enum CommonEncodings
    {
        UTF8,
        UTF16
    }

    /// <summary>
    /// Records which closing tag must follow the next text token; NonClosing means none.
    /// </summary>
    public enum TagState
    {
        NonClosing,
        Paragraph,
        Font
    }

    /// <summary>
    /// Null gives an empty string. The byte-order-mark step always runs; tag rewriting runs only
    /// when removeTags is true.
    /// </summary>
    public static string FixStringLeadingBytes(this string? s, CommonEncodings encoding = CommonEncodings.UTF16, bool removeTags = true)
    {
        if (s == null)
        {
            return String.Empty;
        }

        var returnValue = s;	
        if (encoding == CommonEncodings.UTF8)
        {
            // GetBytes writes no preamble, so these three bytes appear only when the string itself
            // starts with U+FEFF. Removing them drops that character. This branch always
            // re-decodes the bytes, even when nothing was removed.
            var encodedBytes = Encoding.UTF8.GetBytes(s);
            var byteList = encodedBytes.ToList();
            if (byteList.Count >= 3 && byteList[0] == 239 && byteList[1] == 187 && byteList[2] == 191)
            {
                    byteList.RemoveRange(0, 3);
            }
    
            encodedBytes = byteList.ToArray();
            returnValue = Encoding.UTF8.GetString(encodedBytes);
        }
        else
        {
            // Same check for UTF-16 little-endian, where a leading U+FEFF encodes as two bytes.
            // The string is rebuilt only when those bytes are found.
            var encodedBytes = Encoding.Unicode.GetBytes(s);
            var byteList = encodedBytes.ToList();
            if (byteList.Count >= 2 && byteList[0] == 255 && byteList[1] == 254)
            {
                byteList.RemoveRange(0, 2);
                encodedBytes = byteList.ToArray();
                returnValue = Encoding.Unicode.GetString(encodedBytes);
            }
        }

        if (removeTags)
        {
            var matches = tagRegex.Matches(returnValue);
            // With no tags, nothing below runs, not even the CRLF-to-<br> replacement.
            if (matches.Count > 0)
            {
                var tokens = new List<string>();
                var startIndex = 0;
                var matchIndex = Int32.MinValue;
                // Splits the string into text and tag tokens, in order. A tag that starts exactly
                // at startIndex adds no empty text token before it.
                foreach (Match m in matches)
                {
                    if (m.Index != startIndex)
                    {
                        matchIndex = m.Index;
                        tokens.Add(returnValue.Substring(startIndex, matchIndex - startIndex));
                        startIndex = matchIndex + m.Length;
                    }
                    else
                    {
                        startIndex = m.Index + m.Length;
                    }
                    tokens.Add(m.Groups[0].ToString());
                }
                // Text after the last tag, which may be empty. For example, "<center>Hi" gives the
                // tokens "<center>", "Hi", "".
                tokens.Add(returnValue.Substring(startIndex, returnValue.Length - startIndex));

                var modifiedString = String.Empty;
                // Tag checks run in order. Any tag containing "color=" becomes "<font color=...>"
                // before the named color tags are tried. An unmatched tag containing "body" or
                // "size" is dropped; any other tag is kept unchanged.
                var state = TagState.NonClosing;
                foreach (var token in tokens)
                {
                    Trace.WriteLine($"st: {token}");
                    if (token.StartsWith("<"))
                    {
                        if (token.Contains("color="))
                        {
                            modifiedString += token.Replace("color", "font color");
                            state = TagState.Font;
                        }
                        else if (token.Contains("<color_default>"))
                        {
                            modifiedString += token.Replace("<color_default>", "<font color=#FFFFFF>");
                            state = TagState.Font;
                        }
                        else if (token.Contains("<color_positive>"))
                        {
                            modifiedString += token.Replace("<color_positive>", "<font color=#008000>");
                            state = TagState.Font;
                        }
                        else if (token.Contains("<color_negative>"))
                        {
                            modifiedString += token.Replace("<color_negative>", "<font color=#FF0000>");
                            state = TagState.Font;
                        }
                        else if (token.Contains("<color_bright>"))
                        {
                            modifiedString += token.Replace("<color_bright>", "<font color=#FFFF00>");
                            state = TagState.Font;
                        }
                        else if (token.Contains("<left>"))
                        {
                            modifiedString += token.Replace("<left>", "<p style=\"text-align:left;\">");
                            state = TagState.Paragraph;
                        }
                        else if (token.Contains("<right>"))
                        {
                            modifiedString += token.Replace("<right>", "<p style=\"text-align:right;\">");
                            state = TagState.Paragraph;
                        }
                        else if (token.Contains("<center>"))
                        {
                            modifiedString += token.Replace("<center>", "<p style=\"text-align:center;\">");
                            state = TagState.Paragraph;
                        }
                        else if (!token.Contains("body") && !token.Contains("size"))
                        {
                            modifiedString += token;
                        }
                    }
                    else
                    {
                        // The pending closing tag goes after the first text token that follows an
                        // opener, and then state resets. So "<center>Hi<color_bright>X" becomes
                        // "<p style=...>Hi</p><font color=...>X</font>". A second opener before
                        // any text replaces the pending state.
                        switch (state)
                        {
                            case TagState.NonClosing:
                                modifiedString += token;
                                break;
                            case TagState.Paragraph:
                                modifiedString += token + "</p>";
                                state = TagState.NonClosing;
                                break;
                            case TagState.Font:
                                modifiedString += token + "</font>";
                                state = TagState.NonClosing;
                                break;
                        }
                    }
                }
                
                // This runs after tag rewriting and only replaces CRLF pairs, so a lone "\n" stays
                // as it is.
                modifiedString = modifiedString.Replace("\r\n", "<br>");
                Trace.WriteLine("Modified string: " + modifiedString);
                returnValue = modifiedString;
            }
        }

        return returnValue;
    }
    
    /// <summary>
    /// Not an extension method, and it leaves leading bytes untouched. Replace removes every
    /// occurrence of a matched tag at once, so a repeated match later changes nothing.
    /// </summary>
    public static string RemoveHommTags(string? s)
    {
        if (s == null)
        {
            return String.Empty;
        }
        
        var matches = tagRegex.Matches(s);
        if (matches.Count > 0)
        {
            Trace.WriteLine("Found in string " + s);
            foreach (Match m in matches)
            {
                s = s.Replace(m.Groups[0].ToString(), String.Empty);
                Trace.WriteLine($"Match: {m.Groups[0]}");
            }
            Trace.WriteLine("String after tags removal " + s);
        }

        return s;
    }
    
    public static long GetGrade(this CreatureDataModel model)
    {
        // "Known" means not equal to "CREATURE_UNKNOWN". Both known gives 1; only the base known
        // gives 2; only the pair known gives 0; neither gives -1.
        if (model.BaseCreature != "CREATURE_UNKNOWN")
        {
            return model.PairCreature == "CREATURE_UNKNOWN" ? 2 : 1;
        }

        return model.PairCreature == "CREATURE_UNKNOWN" ? -1 : 0;
    }
}
