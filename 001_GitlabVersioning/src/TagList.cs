using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;

namespace GitlabVersioning
{
    /// <summary>
    /// Describes a single list character.
    /// </summary>
    public enum ListCharacter
    {
        /// <summary>
        /// Uses the specified <see cref="TagList.CustomListCharacter"/>.
        /// </summary>
        Custom = 0,
        /// <summary>
        /// Plain minus sign with trailing space.
        /// </summary>
        Minus = 1,
        /// <summary>
        /// Plain minus sign.
        /// </summary>
        MinusNoSpace = 2,
        /// <summary>
        /// Bullet point (UTF8) with trailing space.
        /// </summary>
        BulletPoint = 3,
        /// <summary>
        /// Bullet point (UTF8).
        /// </summary>
        BulletPointNoSpace = 4,
        /// <summary>
        /// No list character (hides them).
        /// </summary>
        None = 5
    }

    /// <summary>
    /// Represents a list of tags gotten from a GitLab repository.
    /// </summary>
    [Serializable]
    public class TagList : IReadOnlyList<Tag>
    {
        /// <summary>
        /// URL of API routine
        /// </summary>
        private const string APIGetTagFormat = @"{0}/api/v4/projects/{1}/repository/tags";
        /// <summary>
        /// URL of API routine
        /// </summary>
        private const string APIGetProjectFormat = @"{0}/api/v4/projects/{1}";

        /// <summary>
        /// Creates a tag list.
        /// </summary>
        /// <param name="projectid">Id of project from GitLab</param>
        public TagList(int projectid) : this() {
            // Chains to the parameterless constructor, which sets no state of its own, so the
            // property initialisers still apply.
            ProjectId = projectid;
        }

        /// <summary>
        /// Creates an empty tag list.
        /// </summary>
        public TagList()
        {
        }

        /// <summary>
        /// Gets or sets the ID of the project.
        /// </summary>
        public int ProjectId { get; set; } = -1;

        /// <summary>
        /// Gets or sets the base address of the GitLab server whose API v4 is called.
        /// </summary>
        public string BaseUrl { get; set; } = "https://gitlab.com";

        /// <summary>
        /// Gets or sets the request timeout in milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 10000;

        /// <summary>
        /// Gets the list of tags.
        /// </summary>
        protected ReadOnlyCollection<Tag> backingList;

        /// <summary>
        /// Gets the exception caused by the most recent call to LoadTags() or LoadTags(string).
        /// May be null.
        /// </summary>
        [NonSerialized]
        private Exception _lastError;

        /// <summary>
        /// Gets or sets the character that starts a line of change.
        /// </summary>
        public ListCharacter ListCharacter { get; set; } = ListCharacter.Minus;

        /// <summary>
        /// Gets or sets a value indicating whether list indent should be preserved in the output.
        /// </summary>
        public bool ListIndent { get; set; } = true;

        /// <summary>
        /// Gets or sets the custom list character to use in the output.
        /// </summary>
        public string CustomListCharacter { get; set; }

        /// <summary>
        /// Gets or sets the possible names of change log headers.
        /// </summary>
        public string[] ChangeLogHeaders { get; set; } = new[] { "CHANGES", "CHANGELOG", "CHANGE LOG", "WHAT'S NEW" };

        /// <summary>
        /// Gets or sets the possible names of download headers.
        /// </summary>
        public string[] DownloadHeaders { get; set; } = new[] { "DOWNLOAD", "DOWNLOADS", "RELEASE", "RELEASES" };

        /// <summary>
        /// Gets or sets the url of the GitLab project. Used for expanding relative URIs to absolute URLs.
        /// </summary>
        public string ProjectUrl { get; set; }

        /// <summary>
        /// Gets or sets the default category to use for changes without headers.
        /// </summary>
        public string DefaultChangeCategory { get; set; } = "General";

        /// <summary>
        /// Gets or sets a value indicating whether the download URLs should be expanded into absolute URLs.
        /// </summary>
        public bool PreloadAbsoluteUrl { get; set; } = true;

        /// <summary>
        /// Gets a named tag.
        /// </summary>
        /// <param name="name">Tag name.</param>
        /// <param name="ignoreCase">true to ignore case, otherwise false.</param>
        public Tag this[string name, bool ignoreCase = false]
        {
            get
            {
                // Loads lazily on first access; a failed load throws here, while the cause stays
                // in LastError.
                if (backingList == null)
                    if (!LoadTags())
                        throw new InvalidOperationException("Unable to load tag list.");

                // Returns null when no tag has that name.
                return backingList.FirstOrDefault(t => t.TagName.Equals(name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// Gets the tag at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Tag this[int index]
        {
            get
            {
                if (backingList == null)
                    if (!LoadTags())
                        throw new InvalidOperationException("Unable to load tag list.");

                return backingList[index];
            }
        }

        /// <summary>
        /// Gets a value indicating whether the TagList has been initialized with data.
        /// </summary>
        public bool IsInitialized => backingList != null;

        /// <summary>
        /// Gets or sets the exception caused by the most recent call to LoadTags() or LoadTags(string).
        /// May be null.
        /// </summary>
        public Exception LastError
        {
            get
            {
                return _lastError;
            }
            private set
            {
                _lastError = value;
            }
        }

        /// <summary>
        /// Gets the number of tags in this list.
        /// </summary>
        public int Count
        {
            get
            {
                if (backingList == null)
                    if (!LoadTags())
                        throw new InvalidOperationException("Unable to load tag list.");

                return backingList.Count;
            }
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the tags.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Tag> GetEnumerator()
        {
            return GetEnumeratorInternal();
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the tags.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumeratorInternal();
        }

        private IEnumerator<Tag> GetEnumeratorInternal()
        {
            if (backingList == null)
                if (!LoadTags())
                    throw new InvalidOperationException("Unable to load tag list.");

            return backingList.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the web proxy to use for requests.
        /// </summary>
        public IWebProxy Proxy
        {
            get
            {
                return _proxy;
            }
            set
            {
                _proxy = value;
            }
        }
        /// <summary>
        /// Proxies are not serializable, so a deserialized list uses no explicit proxy until one is
        /// set again.
        /// </summary>
        [NonSerialized]
        private IWebProxy _proxy;

        /// <summary>
        /// Attempts to load tags from the GitLab repository.
        /// </summary>
        /// <returns>True if loading succeeded, false otherwise.</returns>
        public bool LoadTags()
        {
            LastError = null;

            // Zero and negative ids are rejected before any request; the default of -1 always
            // fails here.
            if (ProjectId <= 0)
                throw new InvalidOperationException("No project id has been specified.");

            // Retrieve web page
            HttpWebResponse response = null;
            try
            {
                response = Helper.GetResponse(string.Format(APIGetTagFormat, BaseUrl, ProjectId), Timeout, Proxy);
            }
            catch (WebException e)
            {
                // Handle common status codes: not found and unauthorized
                if (!(e.Response is HttpWebResponse exceptionResponse))
                    throw;

                // Only not-found and unauthorized are reported through LastError and false; other
                // HTTP statuses and network errors propagate.
                if (exceptionResponse.StatusCode == HttpStatusCode.NotFound || exceptionResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LastError = e;
                    return false;
                }
                else
                    throw;
            }

            // The response is closed even when loading the project info throws.
            string json;
            using (response)
            {
                // Get URI if enabled
                if (PreloadAbsoluteUrl && string.IsNullOrEmpty(ProjectUrl))
                    LoadProjectInfo(false);

                // Load JSON string
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    json = reader.ReadToEnd();
            }

            // Try loading from JSON
            return LoadTags(json);
        }

        /// <summary>
        /// Attempts to load project information from the GitLab site.
        /// </summary>
        public bool LoadProjectInfo()
        {
            return LoadProjectInfo(true);
        }

        /// <summary>
        /// reload is false during LoadTags, because backingList is not built yet and enumerating
        /// this would call LoadTags again.
        /// </summary>
        private bool LoadProjectInfo(bool reload)
        {
            LastError = null;

            if (ProjectId <= 0)
                throw new InvalidOperationException("No project id has been specified.");

            // Retrieve web page
            HttpWebResponse response = null;
            try
            {
                response = Helper.GetResponse(string.Format(APIGetProjectFormat, BaseUrl, ProjectId), Timeout, Proxy);
            }
            catch (WebException e)
            {
                // Handle common status codes: not found and unauthorized
                if (!(e.Response is HttpWebResponse exceptionResponse))
                    throw;

                if (exceptionResponse.StatusCode == HttpStatusCode.NotFound || exceptionResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    LastError = e;
                    return false;
                }
                else
                    throw;
            }

            // Load JSON
            string json;
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                json = reader.ReadToEnd();

            // ProjectUrl is set even when reload is false, so releases parsed afterwards get
            // absolute Urls from it.
            var jobj = JObject.Parse(json);
            ProjectUrl = jobj.Value<string>("web_url");
            if (ProjectUrl.Last() == '/')
                ProjectUrl = ProjectUrl.Substring(0, ProjectUrl.Length - 1);

            if (reload)
                // update url of all loaded releases
                foreach (var tag in this)
                    foreach (var release in tag.Releases)
                        release.Url = ProjectUrl + release.RelativeUrl;

            return true;
        }

        /// <summary>
        /// Loads tags from the specified JSON file.
        /// </summary>
        /// <param name="json"></param>
        /// <returns>True if loading succeeded, false otherswise.</returns>
        public bool LoadTags(string json)
        {
            LastError = null;

            try
            {
                // backingList is replaced only when parsing fully succeeds; on failure the
                // previous list is kept.
                backingList = new ReadOnlyCollection<Tag>(GenerateTags(json));
            }
            catch (Exception e)
            {
                LastError = e;
                return false;
            }

            return true;
        }

        private List<Tag> GenerateTags(string json)
        {
            // Parse data
            var jarr = JArray.Parse(json);
            var newList = jarr.ToObject<List<Tag>>();

            // Parse release notes of every tag
            foreach (var tag in newList)
            {
                // Changes and releases are built from this list's settings at load time; changing
                // those settings later does not update already loaded tags.
                tag.Changes = Change.FromNotes(tag.ReleaseNotesSections.ToList(), this);
                tag.Releases = Release.FromNotes(tag.ReleaseNotesSections, this);
            }
            return newList;
        }
    }
}
