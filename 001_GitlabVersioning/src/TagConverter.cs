using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace GitlabVersioning
{
    /// <summary>
    /// Reads a tag object of GitLab's API into a <see cref="Tag"/>. Tags are only read, never written.
    /// </summary>
    internal class TagConverter : JsonConverter
    {
        /// <summary>
        /// Gets a value indicating whether this converter writes JSON; it does not.
        /// </summary>
        public override bool CanWrite => false;

        /// <summary>
        /// Determines whether this converter reads the given type.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Tag);
        }

        /// <summary>
        /// Reads a tag from its JSON object.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Tag.FromToken(JToken.Load(reader));
        }

        /// <summary>
        /// Not supported: tags are never written.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
