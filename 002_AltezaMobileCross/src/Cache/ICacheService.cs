using System;

namespace Alteza.Mobile.Cross.Cache
{
    /// <summary>
    /// Data kept on the device with an expiry.
    /// </summary>
    public interface ICacheService
    {
        void AddItem<T>(string key, T data, TimeSpan expiredIn);
        void EmptyAll();
        bool Exists(string key);
        T Get<T>(string key);
    }
}
