// Stand-in for MonkeyCache.FileStore's Barrel: each entry is a JSON file, holding its key, its
// expiry time (UTC) and its data, in the folder <local application data>/<ApplicationId>/MonkeyCache.
// The file is named after a hash of the key, so any key can be stored.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace MonkeyCache.FileStore
{
    public class Barrel : IBarrel
    {
        static Barrel current;
        readonly string folder;
        readonly object gate = new object();

        Barrel(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public static string ApplicationId { get; set; }

        /// <summary>The barrel of ApplicationId, which must be set first.</summary>
        public static IBarrel Current
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ApplicationId))
                    throw new InvalidOperationException("Barrel.ApplicationId must be set before the barrel is used.");
                var root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (string.IsNullOrEmpty(root))
                    root = Path.GetTempPath();
                var path = Path.Combine(root, ApplicationId, "MonkeyCache");
                if (current == null || current.folder != path)
                    current = new Barrel(path);
                return current;
            }
        }

        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            var entry = new Entry { Key = Check(key), ExpirationDate = DateTime.UtcNow.Add(expireIn), Contents = JsonConvert.SerializeObject(data) };
            lock (gate)
                File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(entry));
        }

        /// <summary>The stored data, expired or not; default when the key is not stored.</summary>
        public T Get<T>(string key)
        {
            var entry = Read(key);
            return entry == null ? default : JsonConvert.DeserializeObject<T>(entry.Contents);
        }

        public bool Exists(string key) => Read(key) != null;

        /// <summary>True when the entry's time has passed, or when the key is not stored.</summary>
        public bool IsExpired(string key)
        {
            var entry = Read(key);
            return entry == null || entry.ExpirationDate < DateTime.UtcNow;
        }

        public void Empty(params string[] key)
        {
            lock (gate)
            {
                foreach (var k in key)
                    File.Delete(PathOf(k));
            }
        }

        public void EmptyAll()
        {
            lock (gate)
            {
                foreach (var file in Directory.GetFiles(folder, "*.json"))
                    File.Delete(file);
            }
        }

        Entry Read(string key)
        {
            var path = PathOf(key);
            lock (gate)
                return File.Exists(path) ? JsonConvert.DeserializeObject<Entry>(File.ReadAllText(path)) : null;
        }

        string PathOf(string key)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Check(key)));
                return Path.Combine(folder, BitConverter.ToString(hash).Replace("-", string.Empty) + ".json");
            }
        }

        static string Check(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("A key must be given.", nameof(key));
            return key;
        }

        class Entry
        {
            public string Key { get; set; }

            public DateTime ExpirationDate { get; set; }

            public string Contents { get; set; }
        }
    }
}
