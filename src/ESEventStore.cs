/*
 * Stores and reads domain events for aggregates in an EventStore server, one stream per aggregate,
 * named by the aggregate type name, a hyphen and the aggregate ID. Saving writes each event as
 * JSON tagged with its full CLR type name. Loading reads the stream in slices and rebuilds each
 * record as that type, found in the lookup assemblies given at construction. The IDs of all
 * aggregates of a type come from a separate stream named by the pluralized type name, whose record
 * text holds the target stream after an '@'. The constructor connects synchronously, so every
 * method works on an open connection.
 */
using Common.CQRS.Base;
using Common.CQRS.CQRS;
using EventStore.ClientAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Common.EventStore
{
    public class ESEventStore : IEventStore
    {
        private const string CATEGORY_DELIMITER = "-";
        private readonly IEventStoreConnection _conn;
        private readonly PluralizationService _pluralizationService;
        private readonly Assembly[] _typeLookupAssemblies;

        public ESEventStore(string eventStoreConnectionString, Assembly[] typeLookupAssemblies)
        {
            var uri = new Uri(eventStoreConnectionString);

            var settings = ConnectionSettings.Create()
                .KeepRetrying()
                .Build();
            _conn = EventStoreConnection.Create(settings, uri);

            // Blocks the constructor until the connection opens; with KeepRetrying the client
            // keeps trying to connect rather than giving up after a fixed number of attempts.
            Task.Run(async () => await _conn.ConnectAsync()).Wait();
            _pluralizationService = PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US"));

            _typeLookupAssemblies = typeLookupAssemblies;
        }

        public async Task<IEnumerable<string>> GetIDListOf<TAggregate>()
        {
            var aggregateTypeName = typeof(TAggregate).Name;
            var streamID = _pluralizationService.Pluralize(aggregateTypeName);

            // Reads at most 4000 records from the start of the stream without resolving links, so
            // the raw record data is what gets parsed for IDs.
            var events = await _conn.ReadStreamEventsForwardAsync(streamID, 0, 4000, false);

            return events.Events.Select(e => GetAggregateIDFromEventName(Encoding.UTF8.GetString(e.Event.Data), aggregateTypeName));
        }

        public async Task<IEnumerable<DomainEvent>> LoadEventsFor<TAggregate>(Guid id)
        {
            var streamID = typeof(TAggregate).Name + CATEGORY_DELIMITER + id;
            var events = new List<DomainEvent>();
            var start = 0;
            StreamEventsSlice current;
            do
            {
                // The start position is the event number taken from the previous slice. With 200 per
                // slice, the second read starts at 200.
                current = await _conn.ReadStreamEventsForwardAsync(streamID, start, 200, false);
                events.AddRange(current.Events.Select(e => Deserialize(e.Event.EventType, e.Event.Data, e.Event.Created)));

                start = current.NextEventNumber;
            } while (!current.IsEndOfStream);

            return events;
        }

        public async Task SaveEventsFor<TAggregate>(Guid id, int eventsLoaded, DomainEvent[] newEvents)
        {
            // An empty batch writes nothing and never checks the stream version.
            if (newEvents.Length == 0)
            {
                return;
            }

            // The stream is chosen from the ID property of the events themselves, not from the id
            // argument; every event must report the same ID or nothing is written.
            var aggregateId = GetAggregateIdFromEvent(newEvents[0]);
            var streamID = typeof(TAggregate).Name + CATEGORY_DELIMITER + aggregateId;

            foreach (var newEvent in newEvents)
            {
                if (GetAggregateIdFromEvent(newEvent) != aggregateId)
                {
                    throw new InvalidOperationException("Cannot save events reporting inconsistent aggregate IDs");
                }
            }

            // Event numbers start at 0, so after 5 loaded events the last one is 4; with none
            // loaded the stream must not exist yet. If the stream's current version differs, the
            // server rejects the append.
            var expectedVersion = eventsLoaded == 0 ? ExpectedVersion.NoStream : eventsLoaded - 1;
            // The full CLR type name is stored as the event type so that Deserialize can find the
            // type again; each event gets a freshly generated event ID.
            var serialized = newEvents.Select(e => new EventData(Guid.NewGuid(), e.GetType().FullName, false, Serialize(e), null));

            await _conn.AppendToStreamAsync(streamID, expectedVersion, serialized);
        }

        public async Task DeleteAllEventsFor<TAggregate>(Guid id, int expectedVersion)
        {
            var streamID = typeof(TAggregate).Name + CATEGORY_DELIMITER + id;
            // A soft delete that is accepted at any stream version.
            await _conn.DeleteStreamAsync(streamID, ExpectedVersion.Any, hardDelete: false);
        }

        #region Private methods
        private byte[] Serialize(object obj)
        {
            var jsonified = JsonConvert.SerializeObject(obj);
            return Encoding.UTF8.GetBytes(jsonified);
        }

        private DomainEvent Deserialize(string typeName, byte[] data, DateTime created)
        {
            var type = GetTypeFromFullName(typeName);
            var @event = JsonConvert.DeserializeObject(Encoding.UTF8.GetString(data), type) as DomainEvent;

            if (@event == null) throw new Exception("An invalid event was detected.");

            // The server's write time replaces whatever Created value was in the JSON.
            @event.Created = created;

            return @event;
        }

        private Type GetTypeFromFullName(string fullClassName)
        {
            // Assemblies are searched in the order given, and the first match wins.
            foreach (var assembly in _typeLookupAssemblies)
            {
                var type = assembly.GetType(fullClassName, false);
                if (type != null) return type;
            }

            throw new Exception($"Type {fullClassName} was not found in any specified assemblies");
        }

        private Guid GetAggregateIdFromEvent(object e)
        {
            var idProperty = e.GetType().GetProperty("ID");

            if (idProperty == null)
                throw new Exception("Event type " + e.GetType().Name + " is missing an ID field");

            // The property must hold a Guid; any other value makes the cast throw.
            return (Guid)idProperty.GetValue(e);
        }

        private string GetAggregateIDFromEventName(string eventName, string aggregateTypeName)
        {
            // With no '@', IndexOf gives -1 and the whole text is kept. For type Valet,
            // '3@Valet-abc' becomes 'Valet-abc' and then 'abc'.
            var index = eventName.IndexOf("@", StringComparison.Ordinal) + 1;
            var aggregateName = eventName.Substring(index); // Should only contain 'Valets-ID'
            aggregateName = aggregateName.Replace(aggregateTypeName + CATEGORY_DELIMITER, ""); // Resultant string should contain only the GUID

            return aggregateName;
        }
        #endregion
    }
}
