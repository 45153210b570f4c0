namespace Ixrano.Sdp.Measurement {
	/// <summary>
	/// A physical quantity of Ixrano.Sdp.Measurement (016), read from its database through the
	/// interfaces of this component: its units are the quantity's units there, and a conversion is
	/// 016's Factory.Convert.
	/// </summary>
	public class PhysicalQuantityAdapter : Ixrano.Sdp.Measurement.IPhysicalQuantity {
		private readonly Ixrano.Sdp.Measurement.Facade.Resource.IPhysicalQuantity _quantity;
		public PhysicalQuantityAdapter(string physicalQuantityId) {
			_quantity = Ixrano.Sdp.Measurement.Factory.GetIBSManager().GetPhysicalQuantity(physicalQuantityId);
			ID = _quantity.Name;
			NamePresentation = _quantity.NamePresentation;
			Units = new System.Collections.Generic.List<Ixrano.Sdp.Measurement.IUnit>();
			foreach (Ixrano.Sdp.Measurement.Facade.Resource.IUnit unit in _quantity.Units.Values) {
				Units.Add(new Ixrano.Sdp.Measurement.UnitAdapter(unit));
			}
			StandardUnit = GetUnit(_quantity.StandardUnit.Name);
		}
		public string ID { get; set; }
		public string NamePresentation { get; set; }
		public Ixrano.Sdp.Measurement.IUnit StandardUnit { get; set; }
		public System.Collections.Generic.ICollection<Ixrano.Sdp.Measurement.IUnit> Units { get; set; }
		public Ixrano.Sdp.Measurement.IUnit GetUnit(string name) {
			foreach (Ixrano.Sdp.Measurement.IUnit unit in Units) {
				if (unit.Name == name) {
					return unit;
				}
			}
			return null;
		}
		public bool IsUnitSupported(string name) {
			return GetUnit(name) != null;
		}
		public double Convert(double value, Ixrano.Sdp.Measurement.IUnit from, Ixrano.Sdp.Measurement.IUnit to) {
			return (double) Ixrano.Sdp.Measurement.Factory.Convert((decimal) value, _quantity.Units[to.Name], _quantity.Units[from.Name]);
		}
	}

	/// <summary>
	/// A unit of a 016 physical quantity; its factor and offset are those 016 converts with.
	/// </summary>
	public class UnitAdapter : Ixrano.Sdp.Measurement.IUnit {
		public UnitAdapter(Ixrano.Sdp.Measurement.Facade.Resource.IUnit unit) {
			// A unit missing in the database converts with factor 1 and offset 0, so converting into
			// this unit from it gives the offset, and from 1 the factor plus the offset.
			Ixrano.Sdp.Measurement.Facade.Resource.IUnit plain = Ixrano.Sdp.Measurement.Factory.CreateUnit(unit.Name);
			Name = unit.Name;
			NamePresentation = unit.NamePresentation;
			Offset = (double) Ixrano.Sdp.Measurement.Factory.Convert(0m, unit, plain);
			Factor = (double) Ixrano.Sdp.Measurement.Factory.Convert(1m, unit, plain) - Offset;
		}
		public string Name { get; set; }
		public string NamePresentation { get; set; }
		public double Factor { get; set; }
		public double Offset { get; set; }
	}
}
