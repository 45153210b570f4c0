using System;
using System.Collections;

namespace Ixrano.Sdp
{
    /// <summary>
    /// This has methods to compare DateTime variable 
    /// </summary>
    public class DateTimeComparer: IComparer
    {
        readonly bool _sortDescending;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descending"></param>
        public DateTimeComparer(bool descending)
        {
            _sortDescending = descending;
        }
        
        /// <summary>
        /// Default method for comparing object
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual int Compare(object x, object y)
        {
            var t1 = (DateTime)x;
            var t2 = (DateTime)y;
            return _sortDescending ? t2.CompareTo(t1) : t1.CompareTo(t2);
        }
    }
}
