// Stand-in for the Event Store client (EventStore.ClientAPI) and its server, neither of which can be had
// here: an in-memory store, shared by every connection to the same address, with only the members that
// callers use. It runs no projections.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EventStore.ClientAPI
{
    public interface IEventStoreConnection
    {
        Task ConnectAsync();
        Task<StreamEventsSlice> ReadStreamEventsForwardAsync(string stream, int start, int count, bool resolveLinkTos);
        Task AppendToStreamAsync(string stream, int expectedVersion, IEnumerable<EventData> events);
        Task DeleteStreamAsync(string stream, int expectedVersion, bool hardDelete);
    }

    public static class ExpectedVersion
    {
        public const int NoStream = -1;
        public const int Any = -2;
    }

    public record EventData(Guid EventId, string Type, bool IsJson, byte[] Data, byte[] Metadata);

    public record RecordedEvent(Guid EventId, string EventType, byte[] Data, DateTime Created);

    public record ResolvedEvent(RecordedEvent Event);

    public record StreamEventsSlice(ResolvedEvent[] Events, int NextEventNumber, bool IsEndOfStream);

    public class WrongExpectedVersionException : Exception
    {
        public WrongExpectedVersionException(string message) : base(message)
        {
        }
    }

    public class ConnectionSettings
    {
        public static ConnectionSettingsBuilder Create()
        {
            return new ConnectionSettingsBuilder();
        }
    }

    public class ConnectionSettingsBuilder
    {
        // An in-memory store is always reachable, so there is nothing to retry.
        public ConnectionSettingsBuilder KeepRetrying()
        {
            return this;
        }

        public ConnectionSettings Build()
        {
            return new ConnectionSettings();
        }
    }

    public class EventStoreConnection : IEventStoreConnection
    {
        private static readonly ConcurrentDictionary<string, Dictionary<string, List<RecordedEvent>>> Servers = new();
        private readonly Uri _uri;
        private Dictionary<string, List<RecordedEvent>> _streams;

        private EventStoreConnection(Uri uri)
        {
            _uri = uri;
        }

        public static IEventStoreConnection Create(ConnectionSettings settings, Uri uri)
        {
            return new EventStoreConnection(uri);
        }

        public Task ConnectAsync()
        {
            _streams = Servers.GetOrAdd(_uri.Authority, _ => new Dictionary<string, List<RecordedEvent>>());
            return Task.CompletedTask;
        }

        public Task<StreamEventsSlice> ReadStreamEventsForwardAsync(string stream, int start, int count, bool resolveLinkTos)
        {
            lock (_streams)
            {
                var all = _streams.GetValueOrDefault(stream, new List<RecordedEvent>());
                var events = all.Skip(start).Take(count).Select(e => new ResolvedEvent(e)).ToArray();
                var next = start + events.Length;
                return Task.FromResult(new StreamEventsSlice(events, next, next >= all.Count));
            }
        }

        public Task AppendToStreamAsync(string stream, int expectedVersion, IEnumerable<EventData> events)
        {
            var created = DateTime.UtcNow;
            var recorded = events.Select(e => new RecordedEvent(e.EventId, e.Type, e.Data, created)).ToList();
            lock (_streams)
            {
                CheckVersion(stream, expectedVersion);
                if (!_streams.ContainsKey(stream)) _streams[stream] = new List<RecordedEvent>();
                _streams[stream].AddRange(recorded);
            }
            return Task.CompletedTask;
        }

        // A deleted stream reads as absent; a hard delete is kept no differently from a soft one.
        public Task DeleteStreamAsync(string stream, int expectedVersion, bool hardDelete)
        {
            lock (_streams)
            {
                CheckVersion(stream, expectedVersion);
                _streams.Remove(stream);
            }
            return Task.CompletedTask;
        }

        private void CheckVersion(string stream, int expectedVersion)
        {
            var last = _streams.TryGetValue(stream, out var all) ? all.Count - 1 : ExpectedVersion.NoStream;
            if (expectedVersion != ExpectedVersion.Any && expectedVersion != last)
            {
                throw new WrongExpectedVersionException($"Stream {stream} is at version {last}, not {expectedVersion}");
            }
        }
    }
}
