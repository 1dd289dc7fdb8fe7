using Common.CQRS.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.CQRS.CQRS
{
    public interface IEventStore
    {
        Task<IEnumerable<string>> GetIDListOf<TAggregate>();
        Task<IEnumerable<DomainEvent>> LoadEventsFor<TAggregate>(Guid id);
        Task SaveEventsFor<TAggregate>(Guid id, int eventsLoaded, DomainEvent[] newEvents);
        Task DeleteAllEventsFor<TAggregate>(Guid id, int expectedVersion);
    }
}
