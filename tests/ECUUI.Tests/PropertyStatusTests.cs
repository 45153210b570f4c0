/*
 * Drives the change dialog's integer parameter wrappers against a recording unit parameter. A new
 * value marks a wrapper Changed, SetValue writes to the unit only then, and SetPropertyStatus
 * moves it to Programmed. A composite point takes its status from its two axes.
 */
using System;
using Ixrano.Sdp.ECU.UI;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Measurement.Facade.Resource;
using Xunit;

namespace ECUUI.Tests
{
    /// <summary>
    /// The change dialog's edit, write and after-write states of control unit parameters.
    /// </summary>
    public class PropertyStatusTests
    {
        /// <summary>An integer parameter as the unit holds it; records what is written.</summary>
        private class UnitParameter : ISdpFpInt
        {
            /// <summary>
            /// The string last passed to SetValue; it stays null while nothing is written.
            /// </summary>
            public string Written;
            public long Value { get; set; }
            /// <summary>
            /// Fixed limits of 0 to 200 and resolution 1, so the values 90, 100, 1, 10 and 20 used
            /// below all lie inside the range.
            /// </summary>
            public long MinValue { get { return 0; } }
            public long MaxValue { get { return 200; } }
            public long DefaultValue { get { return 0; } }
            public long Resolution { get { return 1; } }
            Ixrano.Sdp.ScommWrapper.IcsFp ISdpFp.IcsFp { get { return null; } }
            public string Name { get { return "MaxSpeed"; } }
            public bool CanChange { get { return true; } }
            public bool IsReadOnly { get { return false; } }
            public bool IsNotValid { get { return false; } }
            public string[] Range { get { return null; } }
            public FpStatus Status { get { return default(FpStatus); } }
            public FpType Type { get { return FpType.Int; } }
            public bool IsUpdated { get; set; }
            public string RawValue { get { return Value.ToString(); } }
            public string RawUnit { get { return ""; } }
            public IFingerPrint FingerPrint { get { return null; } }
            public IPhysicalQuantity PhysicalQuantity { get { return null; } }
            public IUnit ScommUnit { get { return null; } }
            public IUnit Unit { get { return null; } }
            public void SetValue(string value) { Written = value; }
            public event ReIntializeEventHandler ReIntializeChanged { add { } remove { } }
        }

        [Fact]
        public void IntParameterIsWrittenOnlyWhenChangedAndIsProgrammedAfterwards()
        {
            var unit = new UnitParameter { Value = 90 };
            var fp = new SdpFpInt(unit);

            fp.NewValue = 100;
            // Returning to the unit's value 90 undoes the change, so the status falls back to
            // Unchanged and the following SetValue writes nothing.
            fp.NewValue = 90;
            Assert.Equal(PropertyStatus.Unchanged, fp.PropertyStatus);
            fp.SetValue();
            Assert.Null(unit.Written);

            fp.NewValue = 100;
            Assert.Equal(PropertyStatus.Changed, fp.PropertyStatus);
            fp.SetValue();
            // SetValue writes the text "100", and SetPropertyStatus then records it as Programmed.
            fp.SetPropertyStatus();
            Assert.Equal("100", unit.Written);
            Assert.Equal(PropertyStatus.Programmed, fp.PropertyStatus);
        }

        [Fact]
        public void CompositePointIsChangedWhileEitherAxisIsAndProgrammedOnceWritten()
        {
            // Equal Value and NewValue make an unchanged axis.
            var x = new SdpFpIntVector(new UnitParameter()) { Value = 1, NewValue = 1 };
            var y = new SdpFpIntVector(new UnitParameter()) { Value = 10, NewValue = 10 };
            var point = new CompositePropertyItem(x, y);
            Assert.Equal(PropertyStatus.Unchanged, point.PropertyStatus);

            y.NewValue = 20;
            // Only y differs (20 against 10), which is enough for the point to be Changed.
            Assert.Equal(PropertyStatus.Changed, point.PropertyStatus);

            // Programming y adopts 20 as its Value, and the point reports Programmed even though x
            // stays Unchanged.
            y.SetPropertyStatus();
            Assert.Equal(PropertyStatus.Programmed, point.PropertyStatus);
            Assert.Equal(20, y.Value);
        }
    }
}
