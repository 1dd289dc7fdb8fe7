using Common.CQRS.Base;
using Common.EventStore;
using EventStore.ClientAPI;
using Example;
using System.Text;

var address = "tcp://admin:changeit@localhost:1113";
var store = new ESEventStore(address, new[] { typeof(Valet).Assembly });

// A real server's projection links each new record into the plural stream; the stand-in runs none,
// so the example writes those links itself through its own connection.
var links = EventStoreConnection.Create(ConnectionSettings.Create().Build(), new Uri(address));
await links.ConnectAsync();

var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };
var names = new[] { "Ann", "Bob" };
for (var i = 0; i < ids.Length; i++)
{
    await store.SaveEventsFor<Valet>(ids[i], 0, new DomainEvent[]
    {
        new ValetHired { ID = ids[i], Name = names[i] },
        new CarParked { ID = ids[i], Plate = "AB-10" + i }
    });
    var link = Encoding.UTF8.GetBytes("0@Valet-" + ids[i]);
    await links.AppendToStreamAsync("Valets", ExpectedVersion.Any, new[] { new EventData(Guid.NewGuid(), "$>", false, link, null) });
}

Console.WriteLine("Listed IDs: " + string.Join(", ", await store.GetIDListOf<Valet>()));
foreach (var id in ids)
{
    foreach (var e in await store.LoadEventsFor<Valet>(id))
    {
        Console.WriteLine($"  {id}: {e.GetType().FullName}, created {e.Created:O}");
    }
}

var repository = new GenericEventStoreRepository<Valet>(store);
Console.WriteLine("Rebuilt: " + string.Join("; ", await repository.GetAll()));
await store.DeleteAllEventsFor<Valet>(ids[0], 1);
Console.WriteLine("After deleting " + names[0] + ": " + string.Join("; ", await repository.GetAll()));

try
{
    await store.SaveEventsFor<Valet>(ids[1], 2, new DomainEvent[] { new CarParked { ID = ids[1] }, new CarParked { ID = ids[0] } });
}
catch (InvalidOperationException ex)
{
    Console.WriteLine("Mixed IDs: " + ex.Message);
}

Console.WriteLine("Projection that lists valets on a real server:");
Console.WriteLine(Projections.Valets);
