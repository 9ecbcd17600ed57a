// Small in-memory replacement for the Kii Cloud SDK, whose server can't be had here: users and
// buckets live for the length of a run. Only the members the scripts in src/ call; callbacks
// run at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace KiiCorp.Cloud.Storage
{
    public delegate void KiiUserCallback(KiiUser user, Exception exception);
    public delegate void KiiObjectCallback(KiiObject obj, Exception exception);
    public delegate void KiiQueryCallback<T>(KiiQueryResult<T> result, Exception exception);

    public static class Kii
    {
        private static readonly Dictionary<string, KiiBucket> buckets = new Dictionary<string, KiiBucket>();
        internal static readonly Dictionary<string, string> passwords = new Dictionary<string, string>();

        public static KiiBucket Bucket(string name)
        {
            if (!buckets.TryGetValue(name, out KiiBucket bucket))
            {
                buckets[name] = bucket = new KiiBucket();
            }
            return bucket;
        }

        // An empty cloud, as at the start of a run: no users, no records, nobody logged in.
        public static void Reset()
        {
            buckets.Clear();
            passwords.Clear();
            KiiUser.CurrentUser = null;
        }
    }

    public class KiiUser
    {
        public static KiiUser CurrentUser { get; internal set; }
        public string Username { get; private set; }

        public class Builder
        {
            private readonly string name;

            internal Builder(string name)
            {
                this.name = name;
            }

            public KiiUser Build() => new KiiUser { Username = name };
        }

        public static Builder BuilderWithName(string username) => new Builder(username);

        // Fails on a taken name.
        public void Register(string password, KiiUserCallback callback)
        {
            if (Kii.passwords.ContainsKey(Username))
            {
                callback(null, new Exception("user " + Username + " already exists"));
                return;
            }
            Kii.passwords[Username] = password;
            CurrentUser = this;
            // The callback runs before Register returns, whereas the Kii SDK calls back later,
            // once its server has answered.
            callback(this, null);
        }

        // Fails on an unknown name or a wrong password.
        public static void LogIn(string username, string password, KiiUserCallback callback)
        {
            if (!Kii.passwords.TryGetValue(username, out string known) || known != password)
            {
                callback(null, new Exception("invalid user name or password"));
                return;
            }
            CurrentUser = new KiiUser { Username = username };
            callback(CurrentUser, null);
        }
    }

    public class KiiBucket
    {
        internal readonly List<KiiObject> records = new List<KiiObject>();

        public KiiObject NewKiiObject() => new KiiObject(this);

        public void Query(KiiQuery query, KiiQueryCallback<KiiObject> callback)
        {
            IEnumerable<KiiObject> found = records.Where(query.Matches);
            if (query.sortField != null)
            {
                found = found.OrderByDescending(o => o[query.sortField], Comparer<object>.Default);
            }
            callback(new KiiQueryResult<KiiObject>(found.Take(query.Limit)), null);
        }
    }

    public class KiiObject
    {
        private readonly KiiBucket bucket;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        internal KiiObject(KiiBucket bucket)
        {
            this.bucket = bucket;
        }

        public object this[string key]
        {
            get => fields[key];
            set => fields[key] = value;
        }

        public int GetInt(string key) => Convert.ToInt32(fields[key]);

        // Inserts a new record or updates the one it came from.
        public void Save(KiiObjectCallback callback)
        {
            if (!bucket.records.Contains(this))
            {
                bucket.records.Add(this);
            }
            callback(this, null);
        }
    }

    // All records, or those whose field equals the clause's value.
    public class KiiQuery
    {
        private readonly KiiClause clause;
        internal string sortField;

        public KiiQuery()
        {
        }

        public KiiQuery(KiiClause clause)
        {
            this.clause = clause;
        }

        public int Limit { get; set; } = int.MaxValue;

        public void SortByDesc(string field)
        {
            sortField = field;
        }

        internal bool Matches(KiiObject record)
        {
            return clause == null || (record.fields.TryGetValue(clause.key, out object value) && object.Equals(value, clause.value));
        }
    }

    public class KiiClause
    {
        internal string key;
        internal object value;

        public static KiiClause Equals(string key, object value) => new KiiClause { key = key, value = value };
    }

    public class KiiQueryResult<T> : List<T>
    {
        internal KiiQueryResult(IEnumerable<T> items) : base(items)
        {
        }
    }
}

namespace KiiCorp.Cloud.Storage.Connector
{
    public enum Provider
    {
    }
}
