// Stand-in for the Windows Phone host (LINQ to SQL over the isolated store), not it: only the members MathTables calls.
// A database is one JSON file in the app's isolated store, each table an array of its rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Data.Linq.Mapping;

namespace System.Data.Linq
{
    public class DataContext : IDisposable
    {
        private readonly string _file;
        private readonly Dictionary<Type, ITable> _tables = new Dictionary<Type, ITable>();

        // "Data Source=isostore:/Name.sdf" is the file Name.sdf of the isolated store.
        public DataContext(string connectionString)
        {
            var source = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim();
            _file = IsolatedStore.PathOf(source.Replace("isostore:/", ""));
        }

        public bool DatabaseExists()
        {
            return File.Exists(_file);
        }

        public void CreateDatabase()
        {
            if (DatabaseExists())
                throw new InvalidOperationException("Database exists: " + _file);
            File.WriteAllText(_file, "{}");
        }

        public Table<T> GetTable<T>()
        {
            ITable table;
            if (!_tables.TryGetValue(typeof(T), out table))
            {
                var rows = new List<T>();
                if (DatabaseExists())
                {
                    var stored = JsonNode.Parse(File.ReadAllText(_file))[typeof(T).Name];
                    if (stored != null)
                        rows = stored.Deserialize<List<T>>();
                }
                table = new Table<T>(rows);
                _tables.Add(typeof(T), table);
            }
            return (Table<T>)table;
        }

        public void SubmitChanges()
        {
            if (!DatabaseExists())
                throw new InvalidOperationException("Database does not exist: " + _file);

            var database = JsonNode.Parse(File.ReadAllText(_file)).AsObject();
            foreach (var table in _tables)
                database[table.Key.Name] = table.Value.Submit();
            File.WriteAllText(_file, database.ToJsonString());
        }

        /// <summary>
        /// Does nothing in this stub, whereas LINQ to SQL's DataContext releases its database
        /// connection when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    internal interface ITable
    {
        JsonNode Submit();
    }

    public class Table<T> : ITable, IEnumerable<T>
    {
        private readonly List<T> _rows;
        private readonly List<T> _inserts = new List<T>();

        internal Table(List<T> rows)
        {
            _rows = rows;
        }

        public void InsertOnSubmit(T entity)
        {
            _inserts.Add(entity);
        }

        // Inserted rows get the next value of each IsDbGenerated column.
        JsonNode ITable.Submit()
        {
            var generated = typeof(T).GetProperties().Where(p =>
            {
                var column = p.GetCustomAttribute<ColumnAttribute>();
                return column != null && column.IsDbGenerated;
            }).ToList();

            foreach (var row in _inserts)
            {
                // Each generated column gets one more than the largest value among the rows held
                // so far, or 1 when there are none, so inserts are numbered in order; LINQ to SQL
                // instead reads back the value the database assigns.
                foreach (var key in generated)
                    key.SetValue(row, _rows.Select(r => (int)key.GetValue(r)).DefaultIfEmpty(0).Max() + 1);
                _rows.Add(row);
            }
            _inserts.Clear();
            return JsonSerializer.SerializeToNode(_rows);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace System.Data.Linq.Mapping
{
    /// <summary>
    /// This stub has no Name or other members, unlike LINQ to SQL's TableAttribute; here each table
    /// is stored under its entity type's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
    }
}
