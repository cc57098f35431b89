// Part of the stand-in for FastColoredTextBox (not served on NuGet): the syntax highlighter that colours HTML
// (comments, tag brackets, tag names, attributes, attribute values, entities) and JavaScript (comments, strings,
// numbers, keywords) in a range of the text. A match that starts on a character already coloured is skipped, so a
// tag inside a comment or a keyword inside a string keeps the colour of the comment or string.
using System.Drawing;
using System.Text.RegularExpressions;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// Only HTML and JS are listed, unlike FastColoredTextBox's Language, which also has CSharp,
    /// VB, SQL and other languages.
    /// </summary>
    public enum Language
    {
        HTML,
        JS
    }

    /// <summary>
    /// Marks characters with colours on the text box through SetColor, unlike FastColoredTextBox's
    /// SyntaxHighlighter, which applies Style objects to the Range.
    /// </summary>
    public class SyntaxHighlighter
    {
        private static readonly Regex htmlCommentRegex = new Regex(@"<!--.*?-->", RegexOptions.Singleline);
        private static readonly Regex htmlTagRegex = new Regex(@"(?<open></?)(?<name>[\w:-]+)(?<attributes>[^<>]*?)(?<close>/?>)");
        private static readonly Regex htmlAttributeRegex = new Regex(@"(?<attribute>[\w:-]+)(\s*=\s*(?<value>""[^""]*""|'[^']*'|[^\s""'>]+))?");
        private static readonly Regex htmlEntityRegex = new Regex(@"&[#\w]+;");
        private static readonly Regex jsCommentOrStringRegex = new Regex(@"(?<comment>//[^\n]*|/\*.*?\*/)|(?<string>""(?:\\.|[^""\\\n])*""|'(?:\\.|[^'\\\n])*')", RegexOptions.Singleline);
        private static readonly Regex jsNumberRegex = new Regex(@"\b\d+(\.\d+)?\b");
        private static readonly Regex jsKeywordRegex = new Regex(@"\b(break|case|catch|continue|default|delete|do|else|false|finally|for|function|if|in|instanceof|new|null|return|switch|this|throw|true|try|typeof|var|void|while|with)\b");

        private Color htmlCommentColor, tagBracketColor, tagNameColor, attributeColor, attributeValueColor, entityColor;
        private Color jsCommentColor, stringColor, numberColor, keywordColor;

        /// <summary>Sets the colours of the language's parts.</summary>
        public void InitStyleSchema(Language lang)
        {
            if (lang == Language.HTML)
            {
                htmlCommentColor = Color.Green;
                tagBracketColor = Color.Blue;
                tagNameColor = Color.Maroon;
                attributeColor = Color.Red;
                attributeValueColor = Color.Blue;
                entityColor = Color.Red;
            }
            if (lang == Language.JS)
            {
                jsCommentColor = Color.Green;
                stringColor = Color.Brown;
                numberColor = Color.Magenta;
                keywordColor = Color.Blue;
            }
        }

        public void HTMLSyntaxHighlight(Range range)
        {
            if (tagNameColor.IsEmpty)
            {
                InitStyleSchema(Language.HTML);
            }
            FastColoredTextBox tb = range.TextBox;
            int from = range.From;
            string text = range.Text;
            tb.SetColor(from, from + text.Length, Color.Empty, false);

            foreach (Match m in htmlCommentRegex.Matches(text))
            {
                Mark(tb, from, m, htmlCommentColor);
            }
            foreach (Match m in htmlTagRegex.Matches(text))
            {
                if (tb.HasColor(from + m.Index))
                {
                    continue;
                }
                Mark(tb, from, m.Groups["open"], tagBracketColor);
                Mark(tb, from, m.Groups["name"], tagNameColor);
                Group attributes = m.Groups["attributes"];
                foreach (Match a in htmlAttributeRegex.Matches(attributes.Value))
                {
                    Mark(tb, from + attributes.Index, a.Groups["attribute"], attributeColor);
                    Mark(tb, from + attributes.Index, a.Groups["value"], attributeValueColor);
                }
                Mark(tb, from, m.Groups["close"], tagBracketColor);
            }
            foreach (Match m in htmlEntityRegex.Matches(text))
            {
                if (tb.HasColor(from + m.Index))
                {
                    continue;
                }
                Mark(tb, from, m, entityColor);
            }
            tb.WriteColors();
        }

        public void JScriptSyntaxHighlight(Range range)
        {
            if (keywordColor.IsEmpty)
            {
                InitStyleSchema(Language.JS);
            }
            FastColoredTextBox tb = range.TextBox;
            int from = range.From;
            string text = range.Text;
            tb.SetColor(from, from + text.Length, Color.Empty, false);

            foreach (Match m in jsCommentOrStringRegex.Matches(text))
            {
                Mark(tb, from, m.Groups["comment"], jsCommentColor);
                Mark(tb, from, m.Groups["string"], stringColor);
            }
            foreach (Match m in jsNumberRegex.Matches(text))
            {
                if (tb.HasColor(from + m.Index))
                {
                    continue;
                }
                Mark(tb, from, m, numberColor);
            }
            foreach (Match m in jsKeywordRegex.Matches(text))
            {
                if (tb.HasColor(from + m.Index))
                {
                    continue;
                }
                Mark(tb, from, m, keywordColor);
            }
            tb.WriteColors();
        }

        /// <summary>
        /// Colours the group's characters that have no colour yet; offset is the position in the text of the string
        /// that was matched.
        /// </summary>
        private static void Mark(FastColoredTextBox tb, int offset, Group group, Color color)
        {
            if (!group.Success)
            {
                return;
            }
            tb.SetColor(offset + group.Index, offset + group.Index + group.Length, color, true);
        }
    }
}
