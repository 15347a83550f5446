using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace GitlabVersioning
{
    /// <summary>
    /// Represents a commit.
    /// </summary>
    [Serializable]
    public class Commit
    {
        /// <summary>
        /// Gets the message of the commit made by the tag.
        /// </summary>
        public string TagMessage { get; private set; }

        /// <summary>
        /// Gets the message of the commit.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the unique commit hash.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets a list of parent commit hashes.
        /// </summary>
        public string[] ParentIds { get; private set; }

        /// <summary>
        /// Gets the authored date.
        /// </summary>
        public DateTime AuthoredDate { get; private set; }

        /// <summary>
        /// Gets the name of the author of the commit.
        /// </summary>
        public string AuthorName { get; private set; }

        /// <summary>
        /// Gets the name of the committer (member with access rights).
        /// </summary>
        public string CommitterName { get; private set; }

        /// <summary>
        /// Gets the e-mail address of the commit author.
        /// </summary>
        public string AuthorEmail { get; private set; }

        /// <summary>
        /// Gets the e-mail address of the committer.
        /// </summary>
        public string CommitterEmail { get; private set; }

        /// <summary>
        /// Gets the committed date.
        /// </summary>
        public DateTime CommittedDate { get; private set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The date is formatted with the current culture.
            return $"{TagMessage} by {CommitterName} @ {CommittedDate}";
        }

        /// <summary>
        /// Parses commit from the given JSON token.
        /// </summary>
        /// <param name="tagmsg">The tag message.</param>
        /// <param name="ctok"></param>
        /// <returns></returns>
        internal static Commit FromToken(string tagmsg, JToken ctok)
        {
            // Value<T> returns null for a missing string field, but indexing a missing
            // "parent_ids" throws, as does a missing date field for DateTime.
            return new Commit()
            {
                Id = ctok.Value<string>("id"),
                Message = ctok.Value<string>("message"),
                TagMessage = tagmsg,
                ParentIds = ctok["parent_ids"].ToObject<string[]>(),
                AuthoredDate = ctok.Value<DateTime>("authored_date"),
                AuthorName = ctok.Value<string>("author_name"),
                AuthorEmail = ctok.Value<string>("author_email"),
                CommittedDate = ctok.Value<DateTime>("committed_date"),
                CommitterName = ctok.Value<string>("committer_name"),
                CommitterEmail = ctok.Value<string>("committer_email"),
            };
        }
    }
}
