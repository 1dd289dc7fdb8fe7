namespace Common.CQRS.Base
{
    /// <summary>
    /// A record rebuilt from its events: each event goes to the record's own public Apply overload for
    /// that event's type.
    /// </summary>
    public abstract class Aggregate<TAggregate> where TAggregate : Aggregate<TAggregate>
    {
        public void ApplyEvents(DomainEvent[] events)
        {
            foreach (var @event in events)
            {
                ((dynamic)this).Apply((dynamic)@event);
            }
        }
    }
}
