using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// An ObservableCollection witch is a collection og ChartSeries.
    /// </summary>
    public class ChartData : ObservableCollection<ChartSerie>
    {
        /// <summary>
        /// The data connected to the chart.
        /// </summary>
        private INotifyCollectionChanged _data;

        /// <summary>
        /// On collection changed
        /// </summary>
        private event NotifyCollectionChangedEventHandler chartViewCollectionChanged;

        /// <summary>
        /// Data Event monitor
        /// </summary>
        public event NotifyCollectionChangedEventHandler ChartViewCollectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                chartViewCollectionChanged += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                chartViewCollectionChanged -= value;
            }
        }

        /// <summary>
        /// Read only INotifyCollectionChanged of data connected to chart. 
        /// </summary>
        public INotifyCollectionChanged Data
        {
            set
            {
                _data = value;
                // Each assignment adds one handler. The value is later added to this collection
                // cast as a ChartSerie, so any other type is added as null.
                _data.CollectionChanged += new NotifyCollectionChangedEventHandler(_data_CollectionChanged);
                // A synthetic Add carrying the "Data" marker makes the assigned serie join this
                // collection at once.
                _data_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (Object)"Data"));
            }
        }

        /// <summary>
        /// Attach to the INotifyCollingChanged read only property Data and notify View thet a collection has changed and provides a collection index. The DataContext will be the INotifyCollectionChanged Data object.
        /// </summary>
        /// <param name="sender">Sender object if chnaged.</param>
        /// <param name="e">Event argument.</param>
        private void _data_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                ChartSerie cs = sender as ChartSerie;

                foreach (object o in e.NewItems)
                {
                    // Only the "Data" marker adds a serie. Changes raised by a serie carry its
                    // values instead and fall through to the SerieId notification below.
                    if (!string.IsNullOrEmpty(o as string) && o as string == "Data" && _data != null)
                    {
                        // The remove handler is attached only when the first serie arrives, so it
                        // is subscribed once.
                        if (Count == 0)
                        {
                            CollectionChanged += new NotifyCollectionChangedEventHandler(_data_CollectionRemoved);
                        }

                        Add(_data as ChartSerie);

                        if (chartViewCollectionChanged != null)
                        {
                            chartViewCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (Object)"Data"));
                        }
                    }
                }
                
                // The SerieId is forwarded only when the sender is a serie whose first element
                // holds at least one value.
                if (chartViewCollectionChanged != null && cs != null && cs.Values != null && cs.Values.Count > 0 && cs.Values[0] != null && cs.Values[0].Count > 0)
                {
                    chartViewCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (Object)cs.SerieId));
                }
            }
        }

        private void _data_CollectionRemoved(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // The sender is this collection, raised through its own CollectionChanged.
                ChartData d = sender as ChartData;
                if (d != null)
                {
                    if (chartViewCollectionChanged != null)
                    {
                        chartViewCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, (Object)"Data"));
                    }

                    // The handler is detached when the last serie is removed and attached again
                    // with the next first serie.
                    if (Count == 0)
                    {
                        CollectionChanged -= new NotifyCollectionChangedEventHandler(_data_CollectionRemoved);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the chartserie with specified name
        /// </summary>
        /// <param name="name">Name of the chartserie.</param>
        /// <returns>Return a ChartSerie - can be null.</returns>
        public ChartSerie GetChartSerie(String name)
        {
            IEnumerator<ChartSerie> e = this.GetEnumerator();
            while (e.MoveNext())
            {
                if (e.Current.SerieId == name)
                {
                    return e.Current;
                }
            }

            return null;
        }

        /// <summary>
        /// This is a workaround to decouple the charts from the owner.
        /// </summary>
        public void ReleaseChartData()
        {
            IEnumerator<ChartSerie> e = this.GetEnumerator();
            while (e.MoveNext())
            {
                ChartSerie cs = e.Current;
                // Each serie is unsubscribed and emptied, and its values and line are set to null.
                cs.CollectionChanged -= new NotifyCollectionChangedEventHandler(_data_CollectionChanged);
                cs.ReleaseSerie();
            }

            if (Count > 0)
            {
                // The handler is removed before Clear. Clear raises Reset rather than Remove, so
                // this handler would not report it in any case.
                CollectionChanged -= new NotifyCollectionChangedEventHandler(_data_CollectionRemoved);
                Clear();
                _data = null;
            }
        }
    }
}
