using System;

namespace Common.CQRS.Base
{
    /// <summary>
    /// An event in a record's history. Each event type carries its own ID property naming the record.
    /// </summary>
    public abstract class DomainEvent
    {
        public DateTime Created { get; set; }
    }
}
