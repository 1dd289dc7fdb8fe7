/*
 * Rebuilds every aggregate of one type from its events. It asks the event store for the list of
 * IDs, loads each aggregate's stream and replays the events into a new instance. Streams with no
 * events are skipped, and the loads run one after another.
 */
using Common.CQRS.Base;
using Common.CQRS.CQRS;
using Common.Support.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Common.EventStore
{
    public class GenericEventStoreRepository<TAggregate> where TAggregate : Aggregate<TAggregate>, new()
    {
        private readonly IEventStore _eventStore;

        public GenericEventStoreRepository(IEventStore eventStore)
        {
            _eventStore = eventStore;
        }

        public async Task<IEnumerable<TAggregate>> GetAll()
        {
            var aggregateIDs = await _eventStore.GetIDListOf<TAggregate>();
            var aggregates = new List<TAggregate>();

            foreach (var stringID in aggregateIDs)
            {
                // Each string ID is converted to a Guid to find its stream.
                var events = (await _eventStore.LoadEventsFor<TAggregate>(stringID.ToGuid())).ToArray();
                if (events.Any())
                {
                    var aggregate = new TAggregate();
                    aggregate.ApplyEvents(events);
                    aggregates.Add(aggregate);
                }
            }

            return aggregates;
        }
    }
}
