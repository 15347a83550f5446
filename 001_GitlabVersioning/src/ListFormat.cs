using System;
using System.ComponentModel;

namespace GitlabVersioning
{
    /// <summary>
    /// Describes the Markdown list item formats. The description of each member is a regex whose
    /// group 1 is the indentation and group 2 the item text without its marker.
    /// </summary>
    [Flags]
    internal enum ListFormat
    {
        /// <summary>
        /// Item starting with "- ".
        /// </summary>
        [Description(@"^(\s*)-\s+(.*)$")]
        Minus = 1,
        /// <summary>
        /// Item starting with "* ".
        /// </summary>
        [Description(@"^(\s*)\*\s+(.*)$")]
        Asterisk = 2,
        /// <summary>
        /// Item starting with "+ ".
        /// </summary>
        [Description(@"^(\s*)\+\s+(.*)$")]
        Plus = 4,
        /// <summary>
        /// Numbered item such as "1. ".
        /// </summary>
        [Description(@"^(\s*)\d+\.\s+(.*)$")]
        Numbered = 8,
        /// <summary>
        /// All list item formats.
        /// </summary>
        [Description(@"^(\s*)(?:[-*+]|\d+\.)\s+(.*)$")]
        All = Minus | Asterisk | Plus | Numbered
    }
}
