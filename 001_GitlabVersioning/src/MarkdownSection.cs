using System;

namespace GitlabVersioning
{
    /// <summary>
    /// Represents a section in Markdown.
    /// </summary>
    [Serializable]
    public class MarkdownSection
    {
        /// <summary>
        /// Gets or sets the section title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the section contents.
        /// </summary>
        public string Contents { get; set; }
    }
}
