using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GitlabVersioning
{
    /// <summary>
    /// Represents a single release.
    /// </summary>
    [Serializable]
    public class Release
    {
        /// <summary>
        /// Group 1 is optional leading text, group 2 the link label and group 3 the link target,
        /// e.g. "Setup [app.zip](/uploads/app.zip)" gives "Setup", "app.zip", "/uploads/app.zip".
        /// </summary>
        private const string ReleaseFormat = @"(.+?)?\s?\[(.+?)\]\((.+?)\)";

        /// <summary>
        /// Gets the name of the file or release.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the release description.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the relative URI of the file or release.
        /// </summary>
        public string RelativeUrl { get; private set; }

        /// <summary>
        /// Gets the URL of the file or release.
        /// </summary>
        public string Url { get; internal set; }

        /// <summary>
        /// Gets the raw data for this release.
        /// </summary>
        public string TextFormatted { get; private set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("{0} [{1}]({2})", Description, Name, Url ?? RelativeUrl);
        }

        /// <summary>
        /// Gets releases from the release notes of the given tag.
        /// </summary>
        /// <param name="sections"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static Release[] FromNotes(MarkdownSection[] sections, TagList list)
        {
            // Find content of downloads from specified header
            string matchContent = null;

            // With no download headers, the last section is used; sections from MarkdownReader
            // always contains at least one entry.
            if (list.DownloadHeaders.Length == 0)
            {
                matchContent = sections[sections.Length - 1].Contents;
            }
            else
            {
                foreach (var section in sections)
                {
                    string title = section.Title.ToUpperInvariant();
                    if (list.DownloadHeaders.Any(c => c.ToUpperInvariant() == title))
                    {
                        matchContent = section.Contents;
                        break;
                    }
                }
            }

            // Fallback: use last section
            if (matchContent == null)
                matchContent = sections[sections.Length - 1].Contents;

            // Return empty release if nothing was found
            if (matchContent == string.Empty)
                return new Release[0];

            // Split entire block by lines
            var releases = new List<Release>();
            var lines = matchContent.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                var match = Regex.Match(line, ReleaseFormat);
                if (match.Success)
                {
                    var release = new Release() {
                        TextFormatted = line,
                        Description = match.Groups[1].Value,
                        Name = match.Groups[2].Value,
                        RelativeUrl = match.Groups[3].Value
                    };
                    // Url stays null until ProjectUrl is known; LoadProjectInfo() fills it in
                    // later from RelativeUrl.
                    if (!string.IsNullOrEmpty(list.ProjectUrl))
                        release.Url = list.ProjectUrl + release.RelativeUrl;

                    releases.Add(release);
                }
            }

            return releases.ToArray();
        }
    }
}
