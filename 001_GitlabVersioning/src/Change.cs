using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GitlabVersioning
{
    /// <summary>
    /// Represents a single change in a tag.
    /// </summary>
    [Serializable]
    public class Change
    {
        /// <summary>
        /// Gets the category for this change.
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Gets the original regex match for the text.
        /// </summary>
        internal Match TextMatch
        {
            get
            {
                return _textMatch ?? (_textMatch = MarkdownReader.ApplyListFormat(_textFormatted, ListFormat.All));
            }
            set
            {
                _textMatch = value;
                _textFormatted = value.Value;
            }
        }

        /// <summary>
        /// A Match is not serializable, so only its line is kept and matched again after deserialization.
        /// </summary>
        [NonSerialized]
        private Match _textMatch;
        private string _textFormatted;

        /// <summary>
        /// Gets the message for this change.
        /// </summary>
        public string Text
        {
            get
            {
                // The Custom case falls to default and returns null; the caller replaces it with
                // CustomListCharacter.
                string GetListCharacter()
                {
                    switch (ListCharacter)
                    {
                        case ListCharacter.Minus: return "- ";
                        case ListCharacter.BulletPoint: return "• ";
                        case ListCharacter.MinusNoSpace: return "-";
                        case ListCharacter.BulletPointNoSpace: return "•";
                        case ListCharacter.None: return string.Empty;
                        default: return null;
                    }
                }
                // Group 1 of the list format regex is taken as the indentation and group 2 as the
                // item text.
                var indent = ListIndent ? TextMatch.Groups[1].Value : string.Empty;
                var listChar = ListCharacter == ListCharacter.Custom ? CustomListCharacter : GetListCharacter();
                var text = TextMatch.Groups[2].Value;

                return $"{indent}{listChar}{text}";
            }
        }

        /// <summary>
        /// Gets a value that indicates how to prefix each change line.
        /// </summary>
        public ListCharacter ListCharacter { get; set; } = ListCharacter.Minus;

        /// <summary>
        /// Gets a value indicating whether the existing indentation of the list item should be preserved.
        /// </summary>
        public bool ListIndent { get; set; } = true;

        /// <summary>
        /// Gets a custom character to use as the list character.
        /// </summary>
        public string CustomListCharacter { get; set; } 

        /// <summary>
        /// Gets a category and associated changes from a list of Markdown sections.
        /// </summary>
        /// <param name="sections"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static Change[] FromNotes(List<MarkdownSection> sections, TagList list)
        {
            // Find change log category
            List<MarkdownSection> changeLogSections = new List<MarkdownSection>();
            bool foundHeader = false;
            // With no change-log headers, every section but the first (the untitled preamble)
            // counts as changes.
            if (list.ChangeLogHeaders.Length == 0)
            {
                // For a single section, GetRange(1, 0) yields nothing and the fallback below uses
                // all sections.
                changeLogSections.AddRange(sections.GetRange(1, sections.Count - 1));
            }
            else
            {
                for (int i = 0; i < sections.Count; i++)
                {
                    MarkdownSection subSec = sections[i];
                    string title = subSec.Title.ToUpperInvariant();
                    if (list.ChangeLogHeaders.Any(c => c.ToUpperInvariant() == title))
                    {
                        changeLogSections.AddRange(sections.GetRange(i, sections.Count - i));
                        foundHeader = true;
                        break;
                    }
                }
            }

            // When no header matches, all sections are used, starting with the preamble.
            if (!changeLogSections.Any())
                changeLogSections = sections;

            // An untitled first section is the preamble, which gets the default category instead
            // of an empty title.
            if (string.IsNullOrEmpty(changeLogSections.First().Title))
                foundHeader = true;

            // Split every change log item by lines and generate changes
            List<Change> changes = new List<Change>();
            for (int i = 0; i < changeLogSections.Count; i++)
            {
                MarkdownSection sec = changeLogSections[i];
                // When a change-log header was found, that header's own section is listed under
                // DefaultChangeCategory rather than its title.
                string category = foundHeader && i == 0 ? list.DefaultChangeCategory : sec.Title;

                var lines = sec.Contents.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in lines)
                {
                    var text = MarkdownReader.ApplyListFormat(line, ListFormat.All);

                    // Lines that are not list items are dropped.
                    if (text != null)
                        changes.Add(new Change() { Category = category, TextMatch = text, CustomListCharacter = list.CustomListCharacter, ListCharacter = list.ListCharacter, ListIndent = list.ListIndent });
                }
            }

            return changes.ToArray();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("[{0}] {1}", Category, Text);
        }

        /// <summary>
        /// Gets the raw data for this change.
        /// </summary>
        public string TextFormatted => TextMatch.Value;
    }
}
