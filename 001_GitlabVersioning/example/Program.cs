/*
 * Loads the tags of the GitLab project given by base URL and project id, then prints each tag
 * name, its commit and its change and release entries indented by two spaces. A failed load prints
 * the error message and returns exit code 1.
 */
using GitlabVersioning;
using System;

namespace GitlabVersioning.Example
{
    /// <summary>
    /// Prints the tags of a GitLab project: GitlabVersioning.Example.exe BASE_URL PROJECT_ID
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var tags = new TagList(int.Parse(args[1])) { BaseUrl = args[0] };
            if (!tags.LoadTags())
            {
                Console.WriteLine(tags.LastError.Message);
                return 1;
            }

            foreach (var tag in tags)
            {
                Console.WriteLine(tag.TagName);
                Console.WriteLine("  " + tag.Commit);
                foreach (var change in tag.Changes)
                    Console.WriteLine("  " + change);
                foreach (var release in tag.Releases)
                    Console.WriteLine("  " + release);
            }
            return 0;
        }
    }
}
