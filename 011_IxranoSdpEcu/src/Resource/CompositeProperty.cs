using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Ecu.Resource
{
    /// <summary>
    /// Composite property that handles multiple continuous values
    /// <Property MetaId="5" PhysicalQuantity="Type 1 Pressure" ScommId="-10022" Name="H.01.0030" SopsId="c90c950e-98b1-40f9-a2c1-c6ef96f4d177" Orientation="V" NamePresentation="HPI Low Speed F+V" Access="RW">
    ///   <PropertyRange>
    ///      <Axis Direction="X" ReferencePoint="5600" PhysicalQuantity="Type 1 Pressure" Name="Engine RPM" Increment="1" VectorSize="1" />
    ///      <Axis Direction="Y" ReferencePoint="6000" Name="Breakpoint Distance" VectorSize="13">
    ///            <StaticValue>50</StaticValue>
    ///            <StaticValue>100</StaticValue>
    ///            <StaticValue>473</StaticValue>
    ///            <StaticValue>895</StaticValue>
    ///            <StaticValue>1000</StaticValue>
    ///            <StaticValue>1059</StaticValue>
    ///            <StaticValue>1224</StaticValue>
    ///            <StaticValue>1790</StaticValue>
    ///            <StaticValue>2000</StaticValue>
    ///            <StaticValue>2004</StaticValue>
    ///            <StaticValue>2155</StaticValue>
    ///            <StaticValue>2359</StaticValue>
    ///            <StaticValue>2589</StaticValue>
    ///         </Axis>
    ///   </PropertyRange>
    /// </Property>
    /// </summary>
    internal class CompositeProperty : Property
    {
        public CompositeProperty(IPLC plc)
            : base(plc)
        {
            // Only Axis children are used; an axis whose Direction is not X, case-insensitively,
            // becomes the Y axis.
            var pLCs = plc.Children;
            foreach (var child in pLCs)
            {
                if (child.Type != "Axis")
                    continue;

                var axis = new Axis(child);
                // With several non-X axes, the last one is kept as YAxis; either axis stays null
                // if absent.
                if (string.Compare(axis.Direction, "X", true) == 0)
                {
                    XAxis = axis;
                }
                else
                {
                    YAxis = axis;
                }
            }
        }

        public Axis XAxis { get; private set; }
        public Axis YAxis { get; private set; }
    }
}
