using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GitlabVersioning
{

    /// <summary>
    /// A very simple and incomplete Markdown reader - just sufficient enough for the job
    /// </summary>
    internal class MarkdownReader
    {
        /// <summary>
        /// Creates a Markdown reader from source text.
        /// </summary>
        /// <param name="text"></param>
        public MarkdownReader(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Creates a new Markdown reader.
        /// </summary>
        public MarkdownReader()
        {

        }

        /// <summary>
        /// Gets or sets the text to parse.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets the parsed sections.
        /// </summary>
        public MarkdownSection[] Sections
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating which headline formats are supported.
        /// </summary>
        public HeadlineFormat HeadlineFormats { get; set; } = HeadlineFormat.Headlines;

        /// <summary>
        /// Parses the source text.
        /// </summary>
        public void Parse()
        {
            // The first section has an empty title and collects any text before the first
            // headline, so Sections is never empty after Parse.
            List<MarkdownSection> secs = new List<MarkdownSection>();
            MarkdownSection sec = new MarkdownSection() { Title = "" };
            StringBuilder sb = new StringBuilder();

            // Finishes the current section and starts a new one with the given title
            void Process(string title)
            {
                // sec is never null here in the shown code; a title of null only closes the last
                // section without opening another.
                if (sec != null)
                {
                    // Remove trailing line break
                    if (sb.Length > 0)
                        sb.Length -= Environment.NewLine.Length;

                    sec.Contents = sb.ToString();
                    secs.Add(sec);
                    sb.Clear();
                }

                if (title == null)
                    return;

                sec = new MarkdownSection();
                sec.Title = title;
            }
            
            // Blank lines are discarded, so paragraph breaks are lost and an underline is always
            // the very next non-empty line.
            string[] lines = Text.Split(new[]{'\n', '\r'}, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                // Go through all headline types
                bool lineProcessed = false;
                // The regex capture group 1 of each enabled format's Description is taken as the
                // section title.
                foreach (HeadlineFormat format in ((HeadlineFormat[])Enum.GetValues(typeof(HeadlineFormat))).Where(f => (f & this.HeadlineFormats) != 0))
                {
                    string pattern = Helper.GetEnumDescription(format);
                    Match match = Regex.Match(line, pattern);

                    if (match.Success)
                    {
                        Process(match.Groups[1].Value);
                        lineProcessed = true;
                        break;
                    }
                    else
                    {
                        // Setext style: a line followed by a line of only '=' becomes a level-one
                        // headline and the underline is skipped.
                        if (i < lines.Length-1 && format == HeadlineFormat.HeadlineOne && lines[i + 1].All(c => c == '='))
                        {
                            Process(line);
                            i++;
                            lineProcessed = true;
                            break;
                        }
                        else if (i < lines.Length-1 && format == HeadlineFormat.HeadlineTwo && lines[i + 1].All(c => c == '-'))
                        {
                            Process(line);
                            i++;
                            lineProcessed = true;
                            break;
                        }
                    }
                }

                // Lines that are not headlines are kept as section content, one per line.
                if (!lineProcessed)
                    sb.AppendLine(line);
            }

            // Closes the last open section so its content is not lost.
            Process(null);
            Sections = secs.ToArray();
        }


        /// <summary>
        /// Applies the specified list format to text, returning a match if successful.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        internal static Match ApplyListFormat(string text, ListFormat format)
        {
            // Formats are tried in enum declaration order and the first matching pattern wins;
            // null means no list item was recognised.
            foreach (ListFormat f in ((ListFormat[])Enum.GetValues(typeof(ListFormat))).Where(f => (f & format) != 0))
            {
                var pattern = Helper.GetEnumDescription(f);
                Match match = Regex.Match(text, pattern);

                if (match.Success)
                {
                    return match;
                }
            }

            return null;
        }
    }
}
