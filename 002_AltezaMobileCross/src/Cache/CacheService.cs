using MonkeyCache.FileStore;
using System;

namespace Alteza.Mobile.Cross.Cache
{
    public class CacheService : ICacheService
    {
        public CacheService()
        {
            // Sets the cache folder name for the whole app, so it must be set before the first
            // read or write.
            Barrel.ApplicationId = "AppAlteza";
        }

        public void AddItem<T>(string key, T data, TimeSpan expiredIn)
        {
            Barrel.Current.Add(key, data, expiredIn);
        }

        public void EmptyAll()
        {
            Barrel.Current.EmptyAll();
        }

        public bool Exists(string key)
        {
            // Expired entries are removed here, so this returns true only for entries that have
            // not yet expired.
            if (Barrel.Current.Exists(key) && Barrel.Current.IsExpired(key))
            {
                Barrel.Current.Empty(key);
            }

            return Barrel.Current.Exists(key);
        }

        public T Get<T>(string key)
        {
            // Does not check expiry; call Exists first to avoid reading stale data.
            return Barrel.Current.Get<T>(key);
        }

        public void Remove(string key)
        {
            Barrel.Current.Empty(key);
        }
    }
}
