// Stand-in for the Vici.CoolStorage ORM, written from the app's calls: the members the app uses,
// working on a SQLite file through Microsoft.Data.Sqlite (one connection per thread).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace Vici.CoolStorage
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MapToAttribute : Attribute
    {
        public MapToAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class OneToManyAttribute : Attribute
    {
        public string LocalKey { get; set; }
        public string ForeignKey { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ManyToOneAttribute : Attribute
    {
        public string LocalKey { get; set; }
        public string ForeignKey { get; set; }
    }

    public static class CSConfig
    {
        public static void SetDB(string path)
        {
            CSDatabase.SetDB(path);
        }
    }

    public static class CSDatabase
    {
        static readonly object sync = new object();
        static string path;
        static int generation;
        [ThreadStatic] static SqliteConnection conn;
        [ThreadStatic] static int connGeneration;
        [ThreadStatic] internal static SqliteTransaction Tx;

        internal static void SetDB(string file)
        {
            lock (sync)
            {
                path = file;
                generation++;
                Meta.Clear();
            }
        }

        // The calling thread's connection to the current file, reopened after SetDB (not inside a transaction).
        internal static SqliteConnection Connection()
        {
            string file;
            int gen;
            lock (sync)
            {
                file = path;
                gen = generation;
            }
            if (conn != null && connGeneration != gen && Tx == null)
            {
                conn.Dispose();
                conn = null;
            }
            if (conn == null)
            {
                if (file == null)
                    throw new InvalidOperationException("CSConfig.SetDB was not called");
                var b = new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, DefaultTimeout = 30 };
                conn = new SqliteConnection(b.ToString());
                conn.Open();
                connGeneration = gen;
                using (var c = conn.CreateCommand())
                {
                    c.CommandText = "PRAGMA busy_timeout = 30000; PRAGMA cache_size = -65536;";
                    c.ExecuteNonQuery();
                }
            }
            return conn;
        }

        internal static SqliteCommand Command(string sql, IDictionary<string, object> pars)
        {
            SqliteCommand c = Connection().CreateCommand();
            c.CommandText = sql;
            c.Transaction = Tx;
            if (pars != null)
                foreach (var p in pars)
                    c.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            return c;
        }

        internal static List<Dictionary<string, object>> Rows(string sql, IDictionary<string, object> pars)
        {
            var rows = new List<Dictionary<string, object>>();
            using (SqliteCommand c = Command(sql, pars))
            using (SqliteDataReader r = c.ExecuteReader())
            {
                while (r.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < r.FieldCount; i++)
                        row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        internal static object Scalar(string sql, IDictionary<string, object> pars)
        {
            using (SqliteCommand c = Command(sql, pars))
                return c.ExecuteScalar();
        }

        public static int ExecuteNonQuery(string sql)
        {
            using (SqliteCommand c = Command(sql, null))
                return c.ExecuteNonQuery();
        }

        public static T GetScalar<T>(string sql)
        {
            return (T)Convert(Scalar(sql, null), typeof(T));
        }

        // Each row becomes a T; result columns go to T's public fields or properties of the same name (any case).
        public static T[] RunQuery<T>(string sql) where T : new()
        {
            var list = new List<T>();
            foreach (Dictionary<string, object> row in Rows(sql, null))
            {
                object o = new T();
                foreach (var col in row)
                {
                    const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
                    FieldInfo f = typeof(T).GetField(col.Key, flags);
                    PropertyInfo p = f == null ? typeof(T).GetProperty(col.Key, flags) : null;
                    if (f != null)
                        f.SetValue(o, Convert(col.Value, f.FieldType));
                    else if (p != null && p.CanWrite)
                        p.SetValue(o, Convert(col.Value, p.PropertyType));
                }
                list.Add((T)o);
            }
            return list.ToArray();
        }

        // A database value as the given type; NULL is the type's default.
        internal static object Convert(object v, Type t)
        {
            if (v == null || v is DBNull)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v))
                return v;
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (t == typeof(bool))
                return v is string s ? s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) : System.Convert.ToInt64(v, inv) != 0;
            if (t == typeof(DateTime) && v is string d)
                return DateTime.Parse(d, inv, DateTimeStyles.RoundtripKind);
            if (t == typeof(string))
                return System.Convert.ToString(v, inv);
            return System.Convert.ChangeType(v, t, inv);
        }
    }

    public class CSTransaction : IDisposable
    {
        SqliteTransaction own;

        public CSTransaction() : this(IsolationLevel.Serializable)
        {
        }

        // SQLite has one level here: BEGIN IMMEDIATE. A transaction opened inside another joins it.
        public CSTransaction(IsolationLevel level)
        {
            // The level argument is ignored in this stub, unlike CoolStorage, which passes it on
            // when it begins the transaction.
            if (CSDatabase.Tx == null)
                CSDatabase.Tx = own = CSDatabase.Connection().BeginTransaction();
        }

        public void Commit()
        {
            End(true);
        }

        public void Dispose()
        {
            End(false);
        }

        void End(bool commit)
        {
            if (own == null)
                return;
            try
            {
                if (commit)
                    own.Commit();
                else
                    own.Rollback();
            }
            finally
            {
                own.Dispose();
                own = null;
                CSDatabase.Tx = null;
            }
        }
    }

    // What a mapped class is: its table, the table's key and columns, and its properties.
    class Meta
    {
        static readonly Dictionary<Type, Meta> all = new Dictionary<Type, Meta>();

        public string Table;
        public string Key;
        public HashSet<string> Columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, PropertyInfo> Props = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

        public static void Clear()
        {
            lock (all)
                all.Clear();
        }

        public static Meta For(Type t)
        {
            lock (all)
            {
                Meta m;
                if (all.TryGetValue(t, out m))
                    return m;
            }
            var n = new Meta();
            MapToAttribute map = t.GetCustomAttribute<MapToAttribute>();
            n.Table = map != null ? map.Name : t.Name;
            foreach (var row in CSDatabase.Rows("PRAGMA table_info(\"" + n.Table + "\")", null))
            {
                string name = (string)row["name"];
                n.Columns.Add(name);
                if (System.Convert.ToInt64(row["pk"]) == 1)
                    n.Key = name;
            }
            if (n.Columns.Count == 0)
                throw new InvalidOperationException("No table " + n.Table + " in the database");
            if (n.Key == null)
                throw new InvalidOperationException("Table " + n.Table + " has no primary key");
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                n.Props[p.Name] = p;
            lock (all)
                all[t] = n;
            return n;
        }

        public string Select(string where, string order, bool first)
        {
            return "SELECT * FROM \"" + Table + "\"" + (string.IsNullOrWhiteSpace(where) ? "" : " WHERE " + where)
                + (string.IsNullOrWhiteSpace(order) ? "" : " ORDER BY " + order) + (first ? " LIMIT 1" : "");
        }
    }

    public abstract class CSObject
    {
        Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        HashSet<string> dirty = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        bool stored;

        public static T ReadSafe<T>(int key) where T : CSObject<T>, new()
        {
            return CSObject<T>.ReadWhere("\"" + Meta.For(typeof(T)).Key + "\" = @key", "@key", key);
        }

        public static CSList<T> All<T>() where T : CSObject<T>, new()
        {
            return new CSList<T>();
        }

        internal static List<CSObject> Load(Type t, string where, IDictionary<string, object> pars, string order, bool first)
        {
            var list = new List<CSObject>();
            foreach (var row in CSDatabase.Rows(Meta.For(t).Select(where, order, first), pars))
            {
                var o = (CSObject)Activator.CreateInstance(t);
                o.values = row;
                o.stored = true;
                list.Add(o);
            }
            return list;
        }

        protected object GetField(string name)
        {
            Meta m = Meta.For(GetType());
            PropertyInfo p;
            m.Props.TryGetValue(name, out p);
            ManyToOneAttribute one = p == null ? null : p.GetCustomAttribute<ManyToOneAttribute>();
            if (one != null)
            {
                string local = one.LocalKey ?? Meta.For(p.PropertyType).Key;
                string foreign = one.ForeignKey ?? Meta.For(p.PropertyType).Key;
                object v = Raw(local);
                if (v == null)
                    return null;
                var found = Load(p.PropertyType, "\"" + foreign + "\" = @key", new Dictionary<string, object> { { "@key", v } }, null, true);
                return found.Count > 0 ? found[0] : null;
            }
            OneToManyAttribute many = p == null ? null : p.GetCustomAttribute<OneToManyAttribute>();
            if (many != null)
            {
                Type child = p.PropertyType.GetGenericArguments()[0];
                string local = many.LocalKey ?? m.Key;
                string foreign = many.ForeignKey ?? local;
                if (!Meta.For(child).Columns.Contains(foreign))
                    throw new InvalidOperationException("Table " + Meta.For(child).Table + " has no column " + foreign);
                var list = Activator.CreateInstance(p.PropertyType);
                return p.PropertyType.GetMethod("Where", new[] { typeof(string), typeof(string), typeof(object) })
                    .Invoke(list, new object[] { "\"" + foreign + "\" = @fk", "@fk", Raw(local) });
            }
            return CSDatabase.Convert(Raw(name), p == null ? typeof(object) : p.PropertyType);
        }

        protected void SetField(string name, object value)
        {
            PropertyInfo p;
            Meta.For(GetType()).Props.TryGetValue(name, out p);
            ManyToOneAttribute one = p == null ? null : p.GetCustomAttribute<ManyToOneAttribute>();
            if (one != null)
            {
                name = one.LocalKey ?? Meta.For(p.PropertyType).Key;
                value = value == null ? null : ((CSObject)value).Raw(one.ForeignKey ?? Meta.For(p.PropertyType).Key);
            }
            if (value is bool b)
                value = b ? 1L : 0L;
            values[name] = value;
            dirty.Add(name);
        }

        object Raw(string name)
        {
            object v;
            values.TryGetValue(name, out v);
            return v;
        }

        // INSERT when not read from the database (the key, when not set, becomes the new row id), else UPDATE.
        public bool Save()
        {
            Meta m = Meta.For(GetType());
            var pars = new Dictionary<string, object>();
            var cols = new List<string>();
            foreach (string c in dirty)
            {
                if (!m.Columns.Contains(c))
                    continue;
                cols.Add(c);
                pars["@p" + pars.Count] = values[c];
            }
            if (!stored)
            {
                string sql = "INSERT INTO \"" + m.Table + "\"" + (cols.Count == 0 ? " DEFAULT VALUES"
                    : " (\"" + string.Join("\", \"", cols) + "\") VALUES (" + string.Join(", ", pars.Keys) + ")");
                object id = CSDatabase.Scalar(sql + "; SELECT last_insert_rowid();", pars);
                values = Load(GetType(), "rowid = @id", new Dictionary<string, object> { { "@id", id } }, null, true)[0].values;
                stored = true;
            }
            else if (cols.Count > 0)
            {
                var sets = new List<string>();
                for (int i = 0; i < cols.Count; i++)
                    sets.Add("\"" + cols[i] + "\" = @p" + i);
                pars["@key"] = Raw(m.Key);
                CSDatabase.Scalar("UPDATE \"" + m.Table + "\" SET " + string.Join(", ", sets) + " WHERE \"" + m.Key + "\" = @key", pars);
            }
            dirty.Clear();
            return true;
        }

        public bool Delete()
        {
            if (!stored)
                return false;
            Meta m = Meta.For(GetType());
            CSDatabase.Scalar("DELETE FROM \"" + m.Table + "\" WHERE \"" + m.Key + "\" = @key", new Dictionary<string, object> { { "@key", Raw(m.Key) } });
            stored = false;
            return true;
        }
    }

    public abstract class CSObject<T> : CSObject where T : CSObject<T>, new()
    {
        public static T New()
        {
            return new T();
        }

        public static CSList<T> All()
        {
            return new CSList<T>();
        }

        public static T ReadFirst(string where)
        {
            return ReadWhere(where, null, null);
        }

        internal static T ReadWhere(string where, string param, object value)
        {
            var pars = new Dictionary<string, object>();
            if (param != null)
                pars[param] = value;
            var found = Load(typeof(T), where, pars, null, true);
            return found.Count > 0 ? (T)found[0] : null;
        }
    }

    public abstract class CSObject<T, TKey> : CSObject<T> where T : CSObject<T, TKey>, new()
    {
        public static T ReadSafe(TKey key)
        {
            return ReadWhere("\"" + Meta.For(typeof(T)).Key + "\" = @key", "@key", key);
        }
    }

    // A query, run on first use; Remove takes an item out of this list only (the row stays).
    public class CSList<T> : IEnumerable<T> where T : CSObject<T>, new()
    {
        readonly string where;
        readonly Dictionary<string, object> pars;
        readonly string order;
        readonly List<Predicate<T>> tests;
        List<T> items;

        public CSList() : this(null, new Dictionary<string, object>(), null, new List<Predicate<T>>())
        {
        }

        CSList(string where, Dictionary<string, object> pars, string order, List<Predicate<T>> tests)
        {
            this.where = where;
            this.pars = pars;
            this.order = order;
            this.tests = tests;
        }

        public CSList<T> Where(string filter)
        {
            return Where(filter, null, null);
        }

        public CSList<T> Where(string filter, string paramName, object value)
        {
            var p = new Dictionary<string, object>(pars);
            if (paramName != null)
                p[paramName] = value;
            string w = string.IsNullOrWhiteSpace(filter) ? where : where == null ? "(" + filter + ")" : where + " AND (" + filter + ")";
            return new CSList<T>(w, p, order, tests);
        }

        public CSList<T> Where(Predicate<T> test)
        {
            return new CSList<T>(where, pars, order, new List<Predicate<T>>(tests) { test });
        }

        // "Date-" sorts descending; several fields are comma-separated.
        public CSList<T> OrderedBy(string fields)
        {
            var parts = new List<string>();
            foreach (string f in fields.Split(','))
            {
                string s = f.Trim();
                if (s.Length > 0)
                    parts.Add(s.EndsWith("-") ? "\"" + s.TrimEnd('-').Trim() + "\" DESC" : "\"" + s.TrimEnd('+').Trim() + "\"");
            }
            return new CSList<T>(where, pars, string.Join(", ", parts), tests);
        }

        List<T> Items
        {
            get
            {
                if (items == null)
                {
                    var list = new List<T>();
                    foreach (CSObject o in CSObject.Load(typeof(T), where, pars, order, false))
                        if (tests.TrueForAll(t => t((T)o)))
                            list.Add((T)o);
                    items = list;
                }
                return items;
            }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public int CountFast
        {
            get
            {
                if (items != null || tests.Count > 0)
                    return Items.Count;
                string sql = "SELECT COUNT(*) FROM \"" + Meta.For(typeof(T)).Table + "\"" + (where == null ? "" : " WHERE " + where);
                return (int)CSDatabase.Convert(CSDatabase.Scalar(sql, pars), typeof(int));
            }
        }

        public T FirstItem
        {
            get { return Items.Count > 0 ? Items[0] : null; }
        }

        public T this[int i]
        {
            get { return Items[i]; }
        }

        public void Remove(T item)
        {
            Items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
