using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using Smapi.Utils;

namespace Smapi.Types
{
    /// <summary>
    /// Implementation to wrap native SCommApi IEnum interface. 
    /// Containing a usefull function to retrieve all items as a string.<see cref="CEnum.ToString"/>
    /// </summary>
	internal partial class CEnum : EnumObjectBase, ICEnum
	{
		/// <summary>
		/// Hook for additional handling when disposing.
		/// </summary>
		private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
		}


        /// <summary>
        /// Hook for additional handling when finalizing.
        /// </summary>
        private void Finalize_OnInvoke() 
        {
        }


        /// <summary>
        /// Returns the enum value, the enum name and all enum data entries as a string.
        /// </summary>
        public override string ToString()
        {
			int i;
			StringBuilder _enumDataBuffer;
			int[] _enumNr = null;
			string[] _enumStr = null;

			_enumNr = null;
            _enumStr = null;

            _enumDataBuffer = new StringBuilder();

            try
            {
                // EnumValue and EnumName are read first, so their text stays in the output even if
                // GetEnumData fails.
                _enumDataBuffer.AppendFormat("\t\tEnumValue\t: {0}",EnumValue);
                _enumDataBuffer.AppendFormat("\r\n\t\tEnumName\t: {0}",EnumName);

			    GetEnumData(out _enumNr, out _enumStr);
			    // An empty data set adds nothing after the name; a null array throws here and ends
			    // in the catch below.
			    if (_enumNr.Length > 0)
			    {
				    for (i=0; i<_enumNr.Length; ++i)
				    {
					    // The first entry carries the "EnumData" header; later entries are
					    // indented to line up under it.
					    if (0 == i)
						{
						    _enumDataBuffer.AppendFormat("\r\n\r\n\t\tEnumData :\t{0}\t\t: {1}", _enumNr[0], _enumStr[0]);
					    }
					    else
					    {
						    // Assumes _enumStr is at least as long as _enumNr; a shorter array
						    // throws and the catch adds "Error".
						    _enumDataBuffer.AppendFormat("\r\n\t\t\t\t{0}\t\t: {1}", _enumNr[i], _enumStr[i]);
					    }
				    }
			    }

            }
            catch (System.Exception e) 
            {
                System.Object _result = e.Message;
                string _failed = MethodBase.GetCurrentMethod().Name + " failed: {0}";
                SmapiTracer.TraceOut(TraceLevel.Warning, _failed, _result);
                // With exceptions on, a disposed object rethrows here, so ToString can throw
                // ObjectDisposedException.
                AssertNotDisposed(e);
                // With exceptions off, the partial text built so far is returned with an "Error"
                // suffix.
                _enumDataBuffer.Append("\r\nError");
            }

            return _enumDataBuffer.ToString();
        }


        /// <summary>
        /// Releases the enum object.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					Dispose_OnInvoke(disposing);
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else 
			{
				try
				{
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
