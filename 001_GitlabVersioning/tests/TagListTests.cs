/*
 * Tests TagList on GitLab API v4 tag JSON built in memory, so no server is needed. Json makes one
 * tag object per name and release-notes pair around a fixed commit, and Load reads it into a list
 * of one tag after an optional setup of the list's options. The tests cover how release notes
 * split into sections at headlines, how list items become categorised changes, which section
 * yields downloads, and how malformed JSON, missing releases and name lookups behave.
 */
using GitlabVersioning;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Xunit;

namespace GitlabVersioning.Tests
{
    public class TagListTests
    {
        /// <summary>
        /// Holds a preamble before the first headline, a nested item, a numbered item and a
        /// download link with a relative URL; most tests below expect the sections these produce.
        /// </summary>
        private const string Notes = "Preamble text.\n## Changes\n- Added A\n  * Nested B\n## Fixes\n1. Fixed C\n## Downloads\n- Setup [app.zip](/uploads/x/app.zip)";

        /// <summary>
        /// Builds an array of tags in the form of GitLab's API v4.
        /// </summary>
        internal static string Json(params (string Name, string Notes)[] tags)
        {
            // Every tag gets the same commit object; only the name, the tag message and the
            // release description vary with the arguments.
            return new JArray(tags.Select(t => new JObject
            {
                ["name"] = t.Name,
                ["message"] = "Release " + t.Name,
                ["commit"] = new JObject
                {
                    ["id"] = "c0ffee",
                    ["message"] = "Bump version",
                    ["parent_ids"] = new JArray("beef"),
                    ["authored_date"] = "2026-01-02T03:04:05Z",
                    ["author_name"] = "Ann",
                    ["author_email"] = "ann@example.com",
                    ["committed_date"] = "2026-01-03T03:04:05Z",
                    ["committer_name"] = "Bob",
                    ["committer_email"] = "bob@example.com",
                },
                ["release"] = new JObject { ["tag_name"] = t.Name, ["description"] = t.Notes },
            })).ToString();
        }

        /// <summary>
        /// setup runs before LoadTags so options set there are in place when the notes are read;
        /// the assert message shows LastError if loading fails.
        /// </summary>
        private static Tag Load(string notes, Action<TagList> setup = null)
        {
            var list = new TagList(1);
            setup?.Invoke(list);
            Assert.True(list.LoadTags(Json(("v1.0", notes))), list.LastError?.ToString());
            return list[0];
        }

        [Fact]
        public void LoadTags_ReadsNameCommitAndPreamble()
        {
            var tag = Load(Notes);

            Assert.Equal("v1.0", tag.TagName);
            Assert.Equal("Preamble text.", tag.Description);
            Assert.Equal("c0ffee", tag.Commit.Id);
            Assert.Equal(new[] { "beef" }, tag.Commit.ParentIds);
            Assert.Equal("Release v1.0", tag.Commit.TagMessage);
            Assert.Equal("Bob", tag.Commit.CommitterName);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), tag.Commit.AuthoredDate.ToUniversalTime());
        }

        [Fact]
        public void Changes_AreCategorised()
        {
            // The change-log header's own section is listed under DefaultChangeCategory.
            var found = Load(Notes).Changes.Select(c => c.ToString());
            // Nested items keep their indent and every marker is shown as '- ', so '  * Nested B'
            // becomes '  - Nested B' and '1. Fixed C' becomes '- Fixed C'; the download line is
            // listed as a change too.
            Assert.Equal(new[] { "[General] - Added A", "[General]   - Nested B", "[Fixes] - Fixed C", "[Downloads] - Setup [app.zip](/uploads/x/app.zip)" }, found);

            // No header found: the preamble is listed under DefaultChangeCategory.
            var none = Load("- Early\n# Other\n- Late", l => l.DefaultChangeCategory = "Misc").Changes.Select(c => c.ToString());
            // The items of the 'Other' section keep that section's title as their category.
            Assert.Equal(new[] { "[Misc] - Early", "[Other] - Late" }, none);

            // No headers at all: every section but the preamble, each by its own title.
            var empty = Load("- Early\n# Changes\n- Late", l => l.ChangeLogHeaders = new string[0]).Changes.Select(c => c.ToString());
            Assert.Equal(new[] { "[Changes] - Late" }, empty);
        }

        [Theory]
        [InlineData(ListCharacter.BulletPoint, null, "• Added A")]
        [InlineData(ListCharacter.Custom, "> ", "> Added A")]
        [InlineData(ListCharacter.None, null, "Added A")]
        public void Changes_UseListCharacter(ListCharacter character, string custom, string expected)
        {
            var tag = Load(Notes, l => { l.ListCharacter = character; l.CustomListCharacter = custom; });
            // Only the '- ' marker of Changes[0] is replaced: BulletPoint gives '• ', Custom uses
            // CustomListCharacter, None leaves the bare text.
            Assert.Equal(expected, tag.Changes[0].Text);
        }

        [Fact]
        public void Changes_DropIndentWhenListIndentIsFalse()
        {
            var tag = Load(Notes, l => l.ListIndent = false);
            // Text drops the two-space indent but shows the normalised '- ' marker, while
            // TextFormatted keeps the source line with its '*'.
            Assert.Equal("- Nested B", tag.Changes[1].Text);
            Assert.Equal("  * Nested B", tag.Changes[1].TextFormatted);
        }

        [Fact]
        public void Releases_ComeFromDownloadSectionOrLastSection()
        {
            // The Downloads section yields one release: the link text becomes Name, the link
            // target RelativeUrl, and Url joins ProjectUrl and RelativeUrl.
            var release = Assert.Single(Load(Notes, l => l.ProjectUrl = "http://example.test/p").Releases);
            Assert.Equal("app.zip", release.Name);
            Assert.Equal("/uploads/x/app.zip", release.RelativeUrl);
            Assert.Equal("http://example.test/p/uploads/x/app.zip", release.Url);

            // Without a download header, the last section is used; without ProjectUrl, Url stays null.
            var fallback = Assert.Single(Load("# Changes\n- A\n# Files\n[b.zip](/uploads/b.zip)").Releases);
            Assert.Equal("b.zip", fallback.Name);
            Assert.Null(fallback.Url);
        }

        [Fact]
        public void Headlines_ReadBothForms()
        {
            var hashes = Load("# One\ntext\n## Two\nmore").ReleaseNotesSections;
            // A line of '=' under a title marks a level-one headline and a line of '-' a level-two
            // one; both forms must give the same sections.
            var underlined = Load("One\n===\ntext\nTwo\n---\nmore").ReleaseNotesSections;

            foreach (var sections in new[] { hashes, underlined })
            {
                // Text before the first headline becomes a first section with an empty title, here
                // with empty contents.
                Assert.Equal(new[] { "", "One", "Two" }, sections.Select(s => s.Title));
                Assert.Equal(new[] { "", "text", "more" }, sections.Select(s => s.Contents));
            }
        }

        [Fact]
        public void LoadTags_MalformedJsonKeepsEarlierList()
        {
            var list = new TagList(1);
            Assert.True(list.LoadTags(Json(("v1.0", Notes), ("v1.1", Notes))));

            // A truncated JSON array makes LoadTags return false and set LastError while the two
            // tags of the earlier load stay in the list.
            Assert.False(list.LoadTags("[{\"name\": "));
            Assert.NotNull(list.LastError);
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void LoadTags_KeepsTagsWithoutRelease()
        {
            var json = JArray.Parse(Json(("v1.2", Notes), ("v1.1", Notes), ("v1.0", Notes)));
            // A null release and a missing release are both accepted; the asserts check that the
            // first tag has no changes, the second no releases, and the untouched third still its
            // one download.
            json[0]["release"] = null;
            ((JObject)json[1]).Remove("release");
            var list = new TagList(1);

            Assert.True(list.LoadTags(json.ToString()), list.LastError?.ToString());
            Assert.Empty(list[0].Changes);
            Assert.Empty(list[1].Releases);
            Assert.Single(list[2].Releases);
        }

        [Fact]
        public void NameIndexer_IgnoresCaseOnRequest()
        {
            var list = new TagList(1);
            list.LoadTags(Json(("Release-1", Notes)));

            // The one-argument indexer matches names case-sensitively and returns null on no
            // match; passing true ignores case.
            Assert.Null(list["release-1"]);
            Assert.Equal("Release-1", list["release-1", true].TagName);
        }
    }
}
