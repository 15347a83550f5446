/*
 * Models a named Hammer colour theme, writes it to the current user's registry, and saves or loads
 * it as a binary file. Default colours are read once from ThemeColors.json into a shared static
 * list, and new themes clone that list. Apply writes each colour to both Hammer registry keys, or
 * writes its default when the colour is disabled. Loading refills from the defaults the display
 * fields that a saved file does not keep. PopulateDefaultColors must run before Apply,
 * InitializeColors or LoadTheme use the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace HammerThemes
{
    [Serializable]
    public class Theme
    {
        protected virtual void OnNameChanged(EventArgs e) {
            NameChanged?.Invoke(this, e);
        }

        /// <summary>
        /// This field is kept out of the binary file, so subscribers are not saved with the theme.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler NameChanged;
        private string _name;
        public virtual string Name {
            get { return _name; }
            set {
                // NameChanged is raised only when the name actually differs.
                if (_name == value) return;
                _name = value;
                OnNameChanged(EventArgs.Empty);
            }
        }

        public virtual List<ThemeColor> Colors { get; protected set; }

        public ThemeColor GetColor(string name) {
            // Falls back to the shared defaults when no colour list was set, and returns null when
            // no colour has that name.
            return (Colors ?? DefaultColors).FirstOrDefault(c => c.Name == name);
        }

        public virtual void Apply() {
            // Custom colours are switched on first. Each value goes to both the Hammer and the
            // Valve Hammer Editor key, but the current theme name is written only to the first
            // key.
            SetUseCustom(true);
            foreach (var color in Colors) {
                if (!color.Enabled) {
                    // A colour that the defaults no longer hold has no default to go back to.
                    var defaultColor = DefaultColors.FirstOrDefault(c => c.Name == color.Name);
                    if (defaultColor != null) SetColorValue(color.Name, defaultColor.ColorString);
                    continue;
                }
                SetColorValue(color);
            }
            CurrentTheme = Name;
        }

        public virtual void InitializeColors() {
            // Each default is cloned, so editing this theme's colours leaves the shared defaults
            // unchanged. A non-cloneable item throws when ToList enumerates the list.
            Colors = AsCloneable(DefaultColors).ToList();
        }

        public override string ToString() {
            return Name;
        }

        public static List<ThemeColor> DefaultColors { get; private set; }

        public static void PopulateDefaultColors() {
            // Expects a top-level ThemeColors array whose items map onto ThemeColor.
            Theme.DefaultColors = JObject.Parse(ReadColors()).Value<JArray>("ThemeColors").ToObject<List<ThemeColor>>();
        }

        protected static string ReadColors() {
            // The path is relative, so the file is looked up in the working directory.
            using (var inFile = File.OpenRead("ThemeColors.json")) {
                using (var stream = new StreamReader(inFile)) {
                    return stream.ReadToEnd();
                }
            }
        }

        protected static void SetUseCustom(bool value) {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Hammer\Custom2DColors", "UseCustom", value ? 1 : 0);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Valve Hammer Editor\Custom2DColors", "UseCustom", value ? 1 : 0);
        }

        protected static void SetColorValue(ThemeColor color) {
            SetColorValue(color.Name, color.ColorString);
            // The scale flag is stored under the colour name prefixed with Scale, and only for
            // colours that can scale.
            if (color.CanScale) {
                SetScalesValue("Scale" + color.Name, color.Scales);
            }
        }

        protected static void SetScalesValue(string name, bool scales) {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Hammer\Custom2DColors", name, scales ? 1 : 0);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Valve Hammer Editor\Custom2DColors", name, scales ? 1 : 0);
        }

        protected static void SetColorValue(string name, string color) {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Hammer\Custom2DColors", name, color);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Valve Hammer Editor\Custom2DColors", name, color);
        }

        public static string CurrentTheme {
            // A missing key or value yields "(Default Theme)".
            get { return (Registry.GetValue(@"HKEY_CURRENT_USER\Software\Valve\Hammer\Custom2DColors", "CurrentTheme", "(Default Theme)") ?? "(Default Theme)").ToString(); }
            set { Registry.SetValue(@"HKEY_CURRENT_USER\Software\Valve\Hammer\Custom2DColors", "CurrentTheme", value); }
        }

        public static string NewThemeName(IEnumerable<string> existingNames) {
            // Example: Theme3, theme10 and Theme give the digit strings 3 and 10, since bare Theme
            // is skipped, so the result is Theme11. Digits are gathered from anywhere in the name,
            // so Theme2b5 counts as 25.
            var values = existingNames.Where(s => s != null && s.StartsWith("THEME", StringComparison.InvariantCultureIgnoreCase) && !s.Equals("THEME", StringComparison.InvariantCultureIgnoreCase))
                                      .Select(s => new string(s.Where(c => Char.IsDigit(c)).ToArray()))
                                      .Where(s => s.Length > 0);
            // No numbered theme exists yet, so numbering starts at 1.
            if (values.Any() == false) return "Theme1";
            int value = values.Max(s => int.Parse(s));
            return "Theme" + (++value);
        }

        public static Theme LoadTheme(string fileName) {
            var bf = new BinaryFormatter { Binder = new ThemeBinder() };
            using (Stream sr = File.OpenRead(fileName)) {
                var theme = (Theme)bf.Deserialize(sr);
                // Text, Description, Unused and CanScale are not serialized, so they come back
                // empty and are refilled from the matching default. Colours with no default keep
                // them unset.
                foreach (var tc in theme.Colors) {
                    var defaultColor = DefaultColors.FirstOrDefault(c => c.Name == tc.Name);
                    if (defaultColor != null) {
                        tc.Description = defaultColor.Description;
                        tc.Text = defaultColor.Text;
                        tc.Unused = defaultColor.Unused;
                        tc.CanScale = defaultColor.CanScale;
                    }
                }
                return theme;
            }
        }

        public void SaveTheme(string fileName) {
            var bf = new BinaryFormatter();
            using (Stream sw = File.Create(fileName)) {
                bf.Serialize(sw, this);
            }
        }

        internal static IEnumerable<T> AsCloneable<T>(IEnumerable<T> input) {
            foreach (var item in input) {
                var cloneable = item as ICloneable;
                if (cloneable == null) {
                    throw new ArgumentException(String.Format("Type {0} is not cloneable!", item.GetType().Name));
                }
                // Items are cloned lazily, one at a time, as the caller enumerates.
                yield return (T)cloneable.Clone();
            }
        }

        // A theme file may come from anyone: only the types that a theme holds are made from it.
        private sealed class ThemeBinder : SerializationBinder {
            private static readonly Type[] ThemeTypes = { typeof(Theme), typeof(List<ThemeColor>), typeof(ThemeColor), typeof(Color) };

            /// <summary>
            /// A name that does not resolve gives null, which is not in the list, so it stops
            /// deserialization just like any type outside the list.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName) {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (!ThemeTypes.Contains(type)) {
                    throw new SerializationException(String.Format("{0} is not part of a theme.", typeName));
                }
                return type;
            }
        }
    }
}
