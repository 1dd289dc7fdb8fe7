using Common.CQRS.Base;
using Common.EventStore;
using EventStore.ClientAPI;
using Example;
using System.Globalization;
using System.Text;
using Xunit;

namespace Tests
{
    // Each test uses its own address, so its streams are its own.
    public class ESEventStoreTests
    {
        private static string Address(int port) => $"tcp://admin:changeit@localhost:{port}";

        private static ESEventStore Store(int port) => new ESEventStore(Address(port), new[] { typeof(Valet).Assembly });

        private static async Task<IEventStoreConnection> Connect(int port)
        {
            var connection = EventStoreConnection.Create(ConnectionSettings.Create().Build(), new Uri(Address(port)));
            await connection.ConnectAsync();
            return connection;
        }

        private static DomainEvent[] Hire(Guid id, string name, int carsParked)
        {
            var parked = Enumerable.Range(0, carsParked).Select(i => new CarParked { ID = id, Plate = "P" + i });
            return parked.Prepend<DomainEvent>(new ValetHired { ID = id, Name = name }).ToArray();
        }

        [Fact]
        public async Task Connect_UsesTheStoreAtTheGivenAddress()
        {
            var id = Guid.NewGuid();
            await Store(2001).SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 1));

            Assert.Equal(2, (await Store(2001).LoadEventsFor<Valet>(id)).Count());
            Assert.Empty(await Store(2101).LoadEventsFor<Valet>(id));
        }

        [Fact]
        public async Task Save_AppendsToTheRecordStreamAfterTheLoadedEvents()
        {
            var id = Guid.NewGuid();
            var store = Store(2002);
            await store.SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 1));
            await store.SaveEventsFor<Valet>(id, 2, new DomainEvent[] { new CarParked { ID = id } });

            var slice = await (await Connect(2002)).ReadStreamEventsForwardAsync("Valet-" + id, 0, 10, false);
            Assert.Equal(new[] { typeof(ValetHired).FullName, typeof(CarParked).FullName, typeof(CarParked).FullName },
                slice.Events.Select(e => e.Event.EventType));
            Assert.Equal(3, slice.Events.Select(e => e.Event.EventId).Distinct().Count());
        }

        [Fact]
        public async Task Save_RefusesAStaleEventCount()
        {
            var id = Guid.NewGuid();
            var store = Store(2003);
            await store.SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 1));

            await Assert.ThrowsAsync<WrongExpectedVersionException>(() => store.SaveEventsFor<Valet>(id, 0, Hire(id, "Bob", 0)));
            await Assert.ThrowsAsync<WrongExpectedVersionException>(() => store.SaveEventsFor<Valet>(id, 1, Hire(id, "Bob", 0)));
            Assert.Equal(2, (await store.LoadEventsFor<Valet>(id)).Count());
        }

        [Fact]
        public async Task Save_RefusesMixedIDsAndWritesNothing()
        {
            var id = Guid.NewGuid();
            var store = Store(2004);
            var events = new DomainEvent[] { new ValetHired { ID = id }, new CarParked { ID = Guid.NewGuid() } };

            await Assert.ThrowsAsync<InvalidOperationException>(() => store.SaveEventsFor<Valet>(id, 0, events));
            Assert.Empty(await store.LoadEventsFor<Valet>(id));
        }

        [Fact]
        public async Task Load_ReturnsTheEventsInOrderAsTheirTypesWithTheStoreTime()
        {
            var id = Guid.NewGuid();
            var store = Store(2005);
            var before = DateTime.UtcNow;
            await store.SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 1));

            var events = (await store.LoadEventsFor<Valet>(id)).ToArray();
            Assert.Equal("Ann", Assert.IsType<ValetHired>(events[0]).Name);
            Assert.Equal("P0", Assert.IsType<CarParked>(events[1]).Plate);
            Assert.All(events, e => Assert.InRange(e.Created, before, DateTime.UtcNow));
        }

        [Fact]
        public async Task Load_ReadsAStreamLongerThanOneSlice()
        {
            var id = Guid.NewGuid();
            var store = Store(2006);
            await store.SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 449));

            var events = (await store.LoadEventsFor<Valet>(id)).ToArray();
            Assert.Equal(450, events.Length);
            Assert.Equal("P448", ((CarParked)events[449]).Plate);
        }

        [Fact]
        public async Task Load_FailsForAnEventTypeInNoLookupAssembly()
        {
            var id = Guid.NewGuid();
            await Store(2007).SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 0));
            var store = new ESEventStore(Address(2007), new[] { typeof(ESEventStore).Assembly });

            var error = await Assert.ThrowsAsync<Exception>(() => store.LoadEventsFor<Valet>(id));
            Assert.Contains(typeof(ValetHired).FullName, error.Message);
        }

        [Fact]
        public async Task List_ReturnsTheIDsLinkedIntoThePluralStream()
        {
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };
            await Link(2008, ids);
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");

            Assert.Equal(ids.Select(id => id.ToString()), await Store(2008).GetIDListOf<Valet>());
        }

        [Fact]
        public async Task Delete_LeavesNoEventsToLoad()
        {
            var id = Guid.NewGuid();
            var store = Store(2009);
            await store.SaveEventsFor<Valet>(id, 0, Hire(id, "Ann", 1));

            await store.DeleteAllEventsFor<Valet>(id, 1);
            Assert.Empty(await store.LoadEventsFor<Valet>(id));
        }

        [Fact]
        public async Task GetAll_RebuildsEveryListedRecordThatHasEvents()
        {
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            var store = Store(2010);
            await store.SaveEventsFor<Valet>(ids[0], 0, Hire(ids[0], "Ann", 2));
            await store.SaveEventsFor<Valet>(ids[1], 0, Hire(ids[1], "Bob", 0));
            await Link(2010, ids);

            var valets = (await new GenericEventStoreRepository<Valet>(store).GetAll()).ToArray();
            Assert.Equal(new[] { "Ann", "Bob" }, valets.Select(v => v.Name));
            Assert.Equal(new[] { 2, 0 }, valets.Select(v => v.CarsParked));
        }

        // Links each record into the plural stream, as a projection on a real server would.
        private static async Task Link(int port, Guid[] ids)
        {
            var events = ids.Select(id => new EventData(Guid.NewGuid(), "$>", false, Encoding.UTF8.GetBytes("0@Valet-" + id), null));
            await (await Connect(port)).AppendToStreamAsync("Valets", ExpectedVersion.Any, events);
        }
    }
}
