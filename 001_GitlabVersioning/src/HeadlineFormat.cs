using System;
using System.ComponentModel;

namespace GitlabVersioning
{
    /// <summary>
    /// Describes the Markdown headline formats that <see cref="MarkdownReader"/> recognises. The
    /// description of each member is a regex whose group 1 is the section title.
    /// </summary>
    [Flags]
    internal enum HeadlineFormat
    {
        /// <summary>
        /// Level-one headline: "# Title", or a title underlined with '='.
        /// </summary>
        [Description(@"^#\s+(.+?)\s*$")]
        HeadlineOne = 1,
        /// <summary>
        /// Level-two headline: "## Title", or a title underlined with '-'.
        /// </summary>
        [Description(@"^##\s+(.+?)\s*$")]
        HeadlineTwo = 2,
        /// <summary>
        /// All supported headline formats.
        /// </summary>
        [Description(@"^#{1,2}\s+(.+?)\s*$")]
        Headlines = HeadlineOne | HeadlineTwo
    }
}
