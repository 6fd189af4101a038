// Stand-in for Azure Notification Hubs' management client (a push server, not rebuilt): the
// registrations of each hub, named by its path, are kept in memory for the life of the process,
// shared by every client of that hub. The connection string is kept but not checked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Azure.NotificationHubs
{
    public class RegistrationDescription
    {
        public RegistrationDescription(string pnsHandle, IEnumerable<string> tags)
        {
            PnsHandle = pnsHandle;
            Tags = new HashSet<string>(tags ?? Enumerable.Empty<string>());
        }

        public string PnsHandle { get; }

        public ISet<string> Tags { get; }
    }

    public class CollectionQueryResult<T> : IEnumerable<T>
    {
        readonly List<T> items;

        internal CollectionQueryResult(IEnumerable<T> items) => this.items = items.ToList();

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NotificationHubClient
    {
        static readonly Dictionary<string, List<RegistrationDescription>> hubs = new Dictionary<string, List<RegistrationDescription>>();
        readonly List<RegistrationDescription> registrations;

        public NotificationHubClient(string connectionString, string notificationHubPath)
        {
            ConnectionString = connectionString;
            Path = notificationHubPath ?? string.Empty;
            lock (hubs)
            {
                if (!hubs.TryGetValue(Path, out registrations))
                    hubs[Path] = registrations = new List<RegistrationDescription>();
            }
        }

        public string ConnectionString { get; }

        public string Path { get; }

        public Task<T> CreateRegistrationAsync<T>(T registration) where T : RegistrationDescription
        {
            if (registration == null)
                throw new ArgumentNullException(nameof(registration));
            lock (registrations)
                registrations.Add(registration);
            // The caller's own object comes back with no registration id given to it; the service
            // answers with the registration it created.
            return Task.FromResult(registration);
        }

        public Task DeleteRegistrationAsync(RegistrationDescription registration)
        {
            lock (registrations)
                registrations.Remove(registration);
            return Task.CompletedTask;
        }

        public Task<CollectionQueryResult<RegistrationDescription>> GetRegistrationsByTagAsync(string tag, int top)
        {
            lock (registrations)
                return Task.FromResult(new CollectionQueryResult<RegistrationDescription>(registrations.Where(r => r.Tags.Contains(tag)).Take(top).ToList()));
        }
    }
}
