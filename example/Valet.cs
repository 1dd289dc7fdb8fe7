using Common.CQRS.Base;

namespace Example
{
    /// <summary>
    /// A sample record: a valet who is hired and then parks cars.
    /// </summary>
    public class Valet : Aggregate<Valet>
    {
        public Guid ID { get; private set; }
        public string Name { get; private set; }
        public int CarsParked { get; private set; }

        public void Apply(ValetHired e)
        {
            ID = e.ID;
            Name = e.Name;
        }

        public void Apply(CarParked e)
        {
            CarsParked++;
        }

        public override string ToString()
        {
            return $"{Name} ({ID}), {CarsParked} cars parked";
        }
    }

    public class ValetHired : DomainEvent
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
    }

    public class CarParked : DomainEvent
    {
        public Guid ID { get; set; }
        public string Plate { get; set; }
    }
}
