// Stand-in for BepInEx, the plug-in loader: the plug-in attribute, its base class and a real INI config file.
using BepInEx.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID;

        /// <summary>
        /// Name and Version are ignored here, while BepInEx's own attribute keeps them as
        /// properties beside GUID.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
        }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public ConfigFile Config { get; }

        public BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine("BepInEx", "config", GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        /// <summary>
        /// Setting Value here only changes this object; in BepInEx, setting a bound entry raises
        /// SettingChanged and by default saves the file.
        /// </summary>
        public T Value { get; set; }
    }

    public class ConfigFile
    {
        private readonly string path;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly List<string[]> bound = new List<string[]>();

        public ConfigFile(string path)
        {
            this.path = path;
            string section = "";
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (line.StartsWith("["))
                {
                    section = line.Trim('[', ']', ' ');
                }
                else if (pair.Length == 2 && !line.StartsWith("#"))
                {
                    values[section + "\n" + pair[0].Trim()] = pair[1].Trim();
                }
            }
        }

        /// <summary>
        /// Returns the file's value, else the default, and writes the file again with every bound entry.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string id = section + "\n" + key;
            var entry = new ConfigEntry<T> { Value = defaultValue };
            if (values.TryGetValue(id, out string text))
            {
                entry.Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            else
            {
                values[id] = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
            }
            bound.Add(new[] { section, key, description });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, bound.GroupBy(b => b[0]).SelectMany(group => new[] { "[" + group.Key + "]" }
                .Concat(group.SelectMany(b => new[] { "## " + b[2], b[1] + " = " + values[b[0] + "\n" + b[1]], "" }))));
            return entry;
        }
    }
}
