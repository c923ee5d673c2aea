// Stand-in for the Windows Phone host (IsolatedStorageSettings and the app's isolated store), not it: only the members MathTables calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;

namespace System.IO.IsolatedStorage
{
    internal static class IsolatedStore
    {
        // The app's isolated store: a folder beside the running program.
        public static string PathOf(string fileName)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "IsolatedStore");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }
    }

    public class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings _applicationSettings;
        private static Application _owner;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        // Read from the store when the app starts; a new Application is a new start of the app.
        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (_applicationSettings == null || _owner != Application.Current)
                {
                    _applicationSettings = new IsolatedStorageSettings();
                    _owner = Application.Current;
                }
                return _applicationSettings;
            }
        }

        private IsolatedStorageSettings()
        {
            var file = IsolatedStore.PathOf("__ApplicationSettings");
            if (!File.Exists(file))
                return;

            foreach (var line in File.ReadAllLines(file))
            {
                var parts = line.Split('\t');
                var type = Type.GetType(parts[1], true);
                // Only values that Convert.ChangeType or Enum.Parse can rebuild from text come
                // back here, whereas the phone serializes any data-contract type.
                _values[parts[0]] = type.IsEnum
                    ? Enum.Parse(type, parts[2])
                    : Convert.ChangeType(parts[2], type, CultureInfo.InvariantCulture);
            }
        }

        public bool Contains(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            _values.Add(key, value);
            Save();
        }

        public object this[string key]
        {
            get { return _values[key]; }
            set
            {
                _values[key] = value;
                Save();
            }
        }

        /// <summary>
        /// Called from every Add and indexer set, so each change is written at once, whereas on the
        /// phone Save is public and unsaved changes persist when the app closes.
        /// </summary>
        private void Save()
        {
            var lines = new List<string>();
            foreach (var pair in _values)
                lines.Add(string.Join("\t", pair.Key, pair.Value.GetType().AssemblyQualifiedName,
                    Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(IsolatedStore.PathOf("__ApplicationSettings"), lines);
        }
    }
}
