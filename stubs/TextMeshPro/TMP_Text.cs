// Stand-in for TMPro.TMP_Text, TextMeshProUGUI and TextMeshPro: text components that keep their settings; SetText
// formats like TMP ("{0}", "{0:2}" for two decimals); textInfo counts the characters left once rich-text tags are parsed
// out; preferred sizes are rough estimates from the font size. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_text = "";

        [SerializeField]
        protected TMP_FontAsset m_fontAsset;

        [SerializeField]
        protected Material m_sharedMaterial;

        [SerializeField]
        protected float m_fontSize = 36f;

        [SerializeField]
        protected bool m_isRichText = true;

        [NonSerialized]
        private TMP_TextInfo parsedInfo;

        public virtual string text
        {
            get => m_text;
            set
            {
                m_text = value ?? "";
                parsedInfo = null;
            }
        }

        public TMP_FontAsset font
        {
            get => m_fontAsset;
            set => m_fontAsset = value;
        }

        public virtual Material fontSharedMaterial
        {
            get => m_sharedMaterial != null ? m_sharedMaterial : m_fontAsset != null ? m_fontAsset.material : null;
            set => m_sharedMaterial = value;
        }

        public float alpha
        {
            get => color.a;
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }

        public bool enableAutoSizing { get; set; }

        public FontStyles fontStyle { get; set; }

        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;

        public bool richText
        {
            get => m_isRichText;
            set
            {
                m_isRichText = value;
                parsedInfo = null;
            }
        }

        public bool isRightToLeftText { get; set; }

        public bool enableWordWrapping { get; set; } = true;

        public TextOverflowModes overflowMode { get; set; }

        public int maxVisibleCharacters { get; set; } = 99999;

        /// <summary>The text as parsed: characters counted without rich-text tags (a sprite tag counts as one).</summary>
        public TMP_TextInfo textInfo => parsedInfo ??= new TMP_TextInfo(this, GetParsedText());

        public float preferredWidth => GetPreferredValues().x;

        public float preferredHeight => GetPreferredValues().y;

        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) => parsedInfo = null;

        /// <summary>Half an em a character on the longest line; 1.2 em a line.</summary>
        public Vector2 GetPreferredValues()
        {
            string[] lines = GetParsedText().Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.Length);
            }
            return new Vector2(longest * m_fontSize * 0.5f, lines.Length * m_fontSize * 1.2f);
        }

        public string GetParsedText() => m_isRichText ? RichText.Strip(m_text) : m_text;

        public void SetText(string sourceText) => text = sourceText;

        public void SetText(StringBuilder sourceText) => text = sourceText?.ToString();

        public void SetText(string sourceText, float arg0) => text = Format(sourceText, arg0);

        public void SetText(string sourceText, float arg0, float arg1) => text = Format(sourceText, arg0, arg1);

        public void SetText(string sourceText, float arg0, float arg1, float arg2) => text = Format(sourceText, arg0, arg1, arg2);

        public void SetText(string sourceText, float arg0, float arg1, float arg2, float arg3) => text = Format(sourceText, arg0, arg1, arg2, arg3);

        /// <summary>TMP's number formatting: "{i}" prints the argument (integers without decimals), "{i:n}" with n decimals,
        /// "{i:00.0}" with that .NET pattern.</summary>
        private static string Format(string format, params float[] args)
        {
            if (format == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(format.Length + 8);
            for (int i = 0; i < format.Length; i++)
            {
                int close = format[i] == '{' ? format.IndexOf('}', i) : -1;
                if (close < 0)
                {
                    sb.Append(format[i]);
                    continue;
                }
                string spec = format.Substring(i + 1, close - i - 1);
                int colon = spec.IndexOf(':');
                string indexPart = colon < 0 ? spec : spec.Substring(0, colon);
                if (!int.TryParse(indexPart, NumberStyles.None, CultureInfo.InvariantCulture, out int index) || index >= args.Length)
                {
                    sb.Append(format[i]);
                    continue;
                }
                // As decimal, a float keeps the digits it shows (6.345f rounds to 6.35 as in TMP).
                float f = args[index];
                object arg = Math.Abs(f) < 1e15f ? (decimal)f : (object)f;
                string pattern = colon < 0 ? null : spec.Substring(colon + 1);
                if (int.TryParse(pattern, NumberStyles.None, CultureInfo.InvariantCulture, out int decimals))
                {
                    arg = arg is decimal d ? Math.Round(d, decimals, MidpointRounding.AwayFromZero) : arg;
                    pattern = "F" + decimals;
                }
                sb.Append(((IFormattable)arg).ToString(pattern ?? "0.#####", CultureInfo.InvariantCulture));
                i = close;
            }
            return sb.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    /// <summary>Rich-text tags as TMP parses them: known tags (and "&lt;#rrggbb&gt;" colours) are removed, other angle brackets
    /// stay as text, "&lt;br&gt;" is a line break and a sprite tag stands as one character ('\u25A1').</summary>
    internal static class RichText
    {
        private static readonly HashSet<string> Tags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "b", "i", "u", "s", "color", "size", "font", "font-weight", "sprite", "link", "mark", "align", "alpha", "cspace",
            "indent", "line-height", "line-indent", "lowercase", "uppercase", "allcaps", "smallcaps", "margin", "margin-left",
            "margin-right", "mspace", "nobr", "noparse", "page", "pos", "rotate", "space", "style", "sub", "sup", "voffset",
            "width", "gradient", "material", "br", "strikethrough", "underline", "zwsp"
        };

        internal const char SpriteChar = '\u25A1';

        internal static string Strip(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('<') < 0)
            {
                return text ?? "";
            }
            StringBuilder sb = new StringBuilder(text.Length);
            bool noparse = false;
            for (int i = 0; i < text.Length; i++)
            {
                int close = text[i] == '<' ? text.IndexOf('>', i) : -1;
                if (close < 0)
                {
                    sb.Append(text[i]);
                    continue;
                }
                string tag = text.Substring(i + 1, close - i - 1).Trim();
                bool closing = tag.StartsWith("/");
                string name = tag.TrimStart('/');
                int end = name.IndexOfAny(new[] { '=', ' ' });
                name = end < 0 ? name : name.Substring(0, end);
                if (noparse && !(closing && name.Equals("noparse", StringComparison.OrdinalIgnoreCase)))
                {
                    sb.Append(text[i]);
                    continue;
                }
                if (!Tags.Contains(name) && !(name.StartsWith("#") && !closing))
                {
                    sb.Append(text[i]);
                    continue;
                }
                if (name.Equals("noparse", StringComparison.OrdinalIgnoreCase))
                {
                    noparse = !closing;
                }
                else if (!closing && name.Equals("br", StringComparison.OrdinalIgnoreCase))
                {
                    sb.Append('\n');
                }
                else if (!closing && name.Equals("sprite", StringComparison.OrdinalIgnoreCase))
                {
                    sb.Append(SpriteChar);
                }
                i = close;
            }
            return sb.ToString();
        }
    }

    public struct TMP_CharacterInfo
    {
        public char character;
        public int index;
        public int lineNumber;
        public bool isVisible;
    }

    public class TMP_TextInfo
    {
        public TMP_Text textComponent;

        public int characterCount;

        public int spriteCount;

        public int wordCount;

        public int lineCount;

        public TMP_CharacterInfo[] characterInfo;

        public TMP_TextInfo(TMP_Text textComponent, string parsed)
        {
            this.textComponent = textComponent;
            characterCount = parsed.Length;
            characterInfo = new TMP_CharacterInfo[Math.Max(8, parsed.Length)];
            lineCount = parsed.Length > 0 ? 1 : 0;
            bool inWord = false;
            for (int i = 0; i < parsed.Length; i++)
            {
                char c = parsed[i];
                characterInfo[i] = new TMP_CharacterInfo
                {
                    character = c,
                    index = i,
                    lineNumber = lineCount - 1,
                    isVisible = !char.IsWhiteSpace(c) && !char.IsControl(c)
                };
                if (c == RichText.SpriteChar)
                {
                    spriteCount++;
                }
                bool letter = char.IsLetterOrDigit(c);
                if (letter && !inWord)
                {
                    wordCount++;
                }
                inWord = letter;
                if (c == '\n' && i < parsed.Length - 1)
                {
                    lineCount++;
                }
            }
        }
    }

    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        LowerCase = 8,
        UpperCase = 16,
        SmallCaps = 32,
        Strikethrough = 64,
        Superscript = 128,
        Subscript = 256,
        Highlight = 512
    }

    public enum TextOverflowModes
    {
        Overflow = 0,
        Ellipsis = 1,
        Masking = 2,
        Truncate = 3,
        ScrollRect = 4,
        Page = 5,
        Linked = 6
    }

    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Top = 258,
        TopRight = 260,
        TopJustified = 264,
        Left = 513,
        Center = 514,
        Right = 516,
        Justified = 520,
        BottomLeft = 1025,
        Bottom = 1026,
        BottomRight = 1028,
        BaselineLeft = 2049,
        Baseline = 2050,
        BaselineRight = 2052,
        MidlineLeft = 4097,
        Midline = 4098,
        MidlineRight = 4100,
        CaplineLeft = 8193,
        Capline = 8194,
        CaplineRight = 8196
    }
}
