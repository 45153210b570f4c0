/*
 * Turns an enterprise composite parameter into a bindable list of X/Y point pairs, tracks one
 * combined edit status for it, and writes edits back. The parameter holds two vector parameters,
 * SdpFpX and SdpFpY. The constructor builds one CompositePropertyItem per index, and each item
 * wraps a single-element copy of each vector. Edits flow back through SetValue, which joins every
 * point's current X and Y values into comma-separated strings. UpdatePropertyStatus,
 * SetPropertyStatus and Revert fold the per-point statuses into the status this class exposes.
 * CompositeDataTemplateSelector picks a view template by checking which of the two axes can be
 * changed.
 */
namespace Ixrano.Sdp.ECU.UI
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Ixrano.Sdp.Ecu.Facade;

    public class CompositeProperty : Property
    {
        #region Properties

        /// <summary>
        /// Backing field for PropertyStatus. The constructor assigns it directly, so building the
        /// object raises no change notification.
        /// </summary>
        PropertyStatus _propertyStatus;

        /// <summary>
        /// This is a public field, so replacing the list raises no notification. It stays null when
        /// either vector is missing, because CreateCompositeValues returns before assigning it.
        /// </summary>
        public ObservableCollection<CompositePropertyItem> CompositeProperties;

        #endregion

        #region Constructors

        /// <summary>
        /// The status starts as Unchanged whether or not the point list could be built.
        /// </summary>
        public CompositeProperty(ICompositeProperty enterprise)
        {
            // SetValue later casts Enterprise back to ICompositeProperty to reach both vectors, so
            // it must hold the same object the list was built from.
            this.Enterprise = enterprise;
            this.CreateCompositeValues(enterprise);
            this._propertyStatus = PropertyStatus.Unchanged;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is the same.
        /// </summary>
        public PropertyStatus PropertyStatus
        {
            get { return this._propertyStatus; }
            set
            {
                this._propertyStatus = value;
                this.OnPropertyChanged("PropertyStatus");
            }
        }

        private void CreateCompositeValues(ICompositeProperty compositeProperty)
        {
            // If either axis is missing, no list is built at all, not even an empty one.
            if (compositeProperty.SdpFpX == null || compositeProperty.SdpFpY == null)
            {
                return;
            }

            ObservableCollection<CompositePropertyItem> list = new ObservableCollection<CompositePropertyItem>();

            // A vector that does not implement ISdpFpIntVector is cast to ISdpFpDecimalVector. Any
            // other vector type makes that cast throw.
            bool isX_Vector_Int = compositeProperty.SdpFpX is ISdpFpIntVector;
            bool isY_Vector_Int = compositeProperty.SdpFpY is ISdpFpIntVector;

            // The point count is the shorter of the two lengths. For example, 5 X values and 3 Y
            // values give 3 pairs, and the last two X values get no item.
            int nr = 0;
            if (isX_Vector_Int)
            {
                nr = ((ISdpFpIntVector)compositeProperty.SdpFpX).Values.Length;
            }
            else
            {
                nr = ((ISdpFpDecimalVector)compositeProperty.SdpFpX).Values.Length;
            }
            if (isY_Vector_Int)
            {
                nr = Math.Min(nr, ((ISdpFpIntVector)compositeProperty.SdpFpY).Values.Length);
            }
            else
            {
                nr = Math.Min(nr, ((ISdpFpDecimalVector)compositeProperty.SdpFpY).Values.Length);
            }

            // Each index gets its own pair of copies, and each axis is built as int or decimal
            // independently. X can be int while Y is decimal.
            for (int i = 0; i < nr; i++)
            {
                SdpFp x = null;
                SdpFp y = null;
                if (isX_Vector_Int)
                {
                    x = this.CreateIntValue(i, compositeProperty.SdpFpX);
                }
                if (isY_Vector_Int)
                {
                    y = this.CreateIntValue(i, compositeProperty.SdpFpY);
                }

                if (!isX_Vector_Int)
                {
                    x = this.CreateDecimalValue(i, compositeProperty.SdpFpX);
                }
                if (!isY_Vector_Int)
                {
                    y = this.CreateDecimalValue(i, compositeProperty.SdpFpY);
                }

                list.Add(new CompositePropertyItem(x, y));
            }

            this.CompositeProperties = list;
        }

        /// <summary>
        /// Wraps element i of an int vector as a single value, with that element's own min and max
        /// and the shared resolution. NewValue starts equal to Value, so the point begins unedited.
        /// MinValues and MaxValues must have at least i+1 entries.
        /// </summary>
        private SdpFp CreateIntValue(int i, ISdpFp sdpFp)
        {
            ISdpFpIntVector sdpFpInt = (ISdpFpIntVector)sdpFp;
            SdpFpIntVector refsdpFp = new SdpFpIntVector(sdpFp)
            {
                Value = sdpFpInt.Values[i],
                MinValue = sdpFpInt.MinValues[i],
                MaxValue = sdpFpInt.MaxValues[i],
                Resolution = sdpFpInt.Resolution,
                DecimalPlaces = 0,
                NewValue = sdpFpInt.Values[i]
            };
            // DefaultValues is read only when the vector reports a default. Otherwise the copy's
            // DefaultValue is left unset.
            if (((Ecu.Facade.ISdpFpVector)sdpFpInt).HasDefaultValue)
            {
                refsdpFp.DefaultValue = sdpFpInt.DefaultValues[i];
            }

            return refsdpFp;
        }

        /// <summary>
        /// Decimal counterpart of CreateIntValue. It carries the vector's DecimalPlaces instead of
        /// forcing 0.
        /// </summary>
        private SdpFp CreateDecimalValue(int i, ISdpFp sdpFp)
        {
            ISdpFpDecimalVector sdpFpDecimal = (ISdpFpDecimalVector)sdpFp;
            SdpFpDecimalVector refsdpFp = new SdpFpDecimalVector(sdpFp)
            {
                Value = sdpFpDecimal.Values[i],
                MinValue = sdpFpDecimal.MinValues[i],
                MaxValue = sdpFpDecimal.MaxValues[i],
                Resolution = sdpFpDecimal.Resolution,
                DecimalPlaces = sdpFpDecimal.DecimalPlaces,
                NewValue = sdpFpDecimal.Values[i]
            };
            if (((Ecu.Facade.ISdpFpVector)sdpFpDecimal).HasDefaultValue)
            {
                refsdpFp.DefaultValue = sdpFpDecimal.DefaultValues[i];
            }

            return refsdpFp;
        }

        /// <summary>
        /// Writes back only while the status is Changed, which is the state an edited but unsaved
        /// value is given.
        /// </summary>
        public override void SetValue()
        {
            if (this.PropertyStatus != Ixrano.Sdp.Ecu.Facade.PropertyStatus.Changed)
            {
                return;
            }

            // Each value is followed by a comma. For three X points 1, 2 and 3 this builds
            // "1,2,3,", and the trailing comma is cut before writing.
            string xValues = string.Empty;
            string yValues = string.Empty;

            foreach (CompositePropertyItem i in this.CompositeProperties)
            {
                xValues += ((ISdpFpVector)i.X).GetCurrentValue() + ",";
                yValues += ((ISdpFpVector)i.Y).GetCurrentValue() + ",";
            }

            // A vector is written only when its Dimension equals the number of points. A vector
            // that was cut short by the shorter axis is therefore not written back.
            if (((((ICompositeProperty)this.Enterprise).SdpFpX as Ecu.Facade.ISdpFpVector).Dimension == this.CompositeProperties.Count))
            {
                xValues = xValues.Substring(0, xValues.Length - 1);
                ((ICompositeProperty)Enterprise).SdpFpX.SetValue(xValues);
            }
            if (((((ICompositeProperty)this.Enterprise).SdpFpY as Ecu.Facade.ISdpFpVector).Dimension == this.CompositeProperties.Count))
            {
                yValues = yValues.Substring(0, yValues.Length - 1);
                ((ICompositeProperty)Enterprise).SdpFpY.SetValue(yValues);
            }
        }

        /// <summary>
        /// Combines the point statuses: any Changed wins, then any Programmed, and Unchanged only
        /// when every point is Unchanged; otherwise the status is left as it was.
        /// </summary>
        public void UpdatePropertyStatus()
        {
            // Counts the points that are Unchanged. The Changed check runs as a separate first
            // pass, so one Changed point wins even if a Programmed point comes earlier.
            int i = 0;

            foreach (var j in this.CompositeProperties)
            {
                if (j.PropertyStatus == PropertyStatus.Changed)
                {
                    this.PropertyStatus = PropertyStatus.Changed;
                    return;
                }
            }

            foreach (var j in this.CompositeProperties)
            {
                if (j.PropertyStatus == PropertyStatus.Programmed)
                {
                    this.PropertyStatus = PropertyStatus.Programmed;
                    return;
                }
                if (j.PropertyStatus == PropertyStatus.Unchanged)
                {
                    i++;
                }
            }

            // An empty point list counts as all Unchanged.
            if (i == this.CompositeProperties.Count)
            {
                this.PropertyStatus = PropertyStatus.Unchanged;
            }
        }

        /// <summary>
        /// A Changed point moves the whole property to Programmed. Every point then forwards the
        /// call to both of its axes, whether or not it was Changed.
        /// </summary>
        public override void SetPropertyStatus()
        {
            foreach (CompositePropertyItem i in this.CompositeProperties)
            {
                if (i.PropertyStatus == PropertyStatus.Changed)
                {
                    // Setting Unchanged first makes sure the following Programmed assignment raises
                    // a change notification even if the status already held that value.
                    this.PropertyStatus = PropertyStatus.Unchanged;
                    this.PropertyStatus = PropertyStatus.Programmed;
                }

                i.X.SetPropertyStatus();
                i.Y.SetPropertyStatus();
            }
        }

        /// <summary>
        /// Copies X and Y statuses by index from itemCol onto this object's points. itemCol must
        /// not have more entries than CompositeProperties.
        /// </summary>
        public void SetPropertyStatus(ObservableCollection<CompositePropertyItem> itemCol)
        {
            for (int i = 0; i < itemCol.Count; i++)
            {
                this.CompositeProperties[i].X.PropertyStatus = itemCol[i].X.PropertyStatus;
                this.CompositeProperties[i].Y.PropertyStatus = itemCol[i].Y.PropertyStatus;
            }
        }

        /// <summary>
        /// Reverts both axes of every point, then reads each point's status after the revert. Any
        /// Programmed point sets Programmed, and all Unchanged sets Unchanged. Points in any other
        /// status leave the status as it was, unless all are Unchanged.
        /// </summary>
        public override void Revert()
        {
            int i = 0;

            foreach (CompositePropertyItem j in this.CompositeProperties)
            {
                j.X.Revert();
                j.Y.Revert();

                if (j.PropertyStatus == PropertyStatus.Unchanged)
                {
                    i++;
                }
                else if (j.PropertyStatus == PropertyStatus.Programmed)
                {
                    this.PropertyStatus = PropertyStatus.Programmed;
                }
            }

            if (i == this.CompositeProperties.Count)
            {
                this.PropertyStatus = PropertyStatus.Unchanged;
            }
        }

        #endregion
    }

    /// <summary>
    /// Expects the point collection itself as the item. It decides only from the first point, so
    /// the collection must hold at least one point.
    /// </summary>
    public class CompositeDataTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate XandYDataTemplate { get; set; }
        public DataTemplate XDataTemplate { get; set; }
        public DataTemplate YDataTemplate { get; set; }
        public DataTemplate OnlyShowDataTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                ObservableCollection<CompositePropertyItem> propertyItemCol = item as ObservableCollection<CompositePropertyItem>;
                if (propertyItemCol == null)
                {
                    return null;
                }

                // Both axes editable gives the full template. If only one axis is editable, that
                // axis's template is used. If neither is, the read-only template is used.
                if ((propertyItemCol[0].X.Enterprise.CanChange) && (propertyItemCol[0].Y.Enterprise.CanChange))
                {
                    return this.XandYDataTemplate;
                }

                if (propertyItemCol[0].X.Enterprise.CanChange)
                {
                    return this.XDataTemplate;
                }
                if (propertyItemCol[0].Y.Enterprise.CanChange)
                {
                    return this.YDataTemplate;
                }
                if (!propertyItemCol[0].X.Enterprise.CanChange
                    && !propertyItemCol[0].Y.Enterprise.CanChange)
                {
                    return this.OnlyShowDataTemplate;
                }
            }

            // A null item gets no template. A non-null item that is not a point collection returns
            // null earlier.
            return null;
        }
    }
}
