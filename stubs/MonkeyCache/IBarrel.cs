// Stand-in for MonkeyCache's IBarrel: a key/value cache whose entries expire.
using System;

namespace MonkeyCache
{
    public interface IBarrel
    {
        void Add<T>(string key, T data, TimeSpan expireIn);

        T Get<T>(string key);

        bool Exists(string key);

        bool IsExpired(string key);

        void Empty(params string[] key);

        void EmptyAll();
    }
}
