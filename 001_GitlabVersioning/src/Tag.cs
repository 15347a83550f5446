using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace GitlabVersioning
{
    /// <summary>
    /// Represents a tag from a GitLab repository.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(TagConverter))]
    public class Tag
    {
        internal static Tag FromToken(JToken token)
        {
            var jc = token["commit"];
            // A tag without a release has a null or missing "release" token: its notes are empty.
            var jr = token["release"];

            var tag = new Tag()
            {
                TagName = token.Value<string>("name"),
                ReleaseNotes = (jr as JObject)?.Value<string>("description") ?? string.Empty,
                Commit = Commit.FromToken(token.Value<string>("message"), jc),
            };

            // Parse release notes
            var md = new MarkdownReader(tag.ReleaseNotes);
            // Parse needs non-null text, because Text.Split is called on it.
            md.Parse();

            tag.ReleaseNotesSections = md.Sections;
            // The preamble section is always present, so index 0 exists; its title is empty unless
            // the notes start with a headline.
            tag.Title = tag.ReleaseNotesSections[0].Title;
            tag.Description = tag.ReleaseNotesSections[0].Contents;

            return tag;
        }

        /// <summary>
        /// Gets the release notes (and version more generally).
        /// </summary>
        public string ReleaseNotes { get; private set; }

        /// <summary>
        /// Gets the sections parsed from the Markdown text.
        /// </summary>
        public MarkdownSection[] ReleaseNotesSections { get; private set; }

        /// <summary>
        /// Gets the commit information for this tag.
        /// </summary>
        public Commit Commit { get; private set; }

        /// <summary>
        /// Gets the name of the tag.
        /// </summary>
        public string TagName { get; private set; }

        /// <summary>
        /// Gets the title of the first release notes section.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets the contents of the first release notes section.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the changes in this tag.
        /// </summary>
        public Change[] Changes { get; internal set; }

        /// <summary>
        /// Gets the release files in this tag.
        /// </summary>
        public Release[] Releases { get; internal set; }
    }
}
