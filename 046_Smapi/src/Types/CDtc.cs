/*
 * Renders a DTC, DEC or WWH_OBD error code as two text lines, one readable and one in hex.
 * ToString reads the flags and properties of the object. Any optional field that raises
 * HResultException is dropped on its own, while any other failure is traced, checked for disposal
 * and replaced by an error marker. Dispose only passes the flag on to the base class.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

using Smapi.Errors;
using Smapi.Utils;

namespace Smapi.Types
{
	/// <summary>
	/// Implements ICDtc interface.
	/// </summary>
	internal partial class CDtc : DtcObjectBase, ICDtc
	{
		#region Overridden public functions from base class Object

		/// <summary>
		/// This function formats a generic DTC string.
		/// </summary>
		/// <returns>
		///		DTC information in a string.
		/// </returns>
		/// <remarks>
		///		Inherited from Object.
		/// </remarks>
		public override string ToString()
		{
			string valuesOnly, format = null;
			format = valuesOnly = null;
			string flags = null;
			Exception ex = null;

			StringBuilder sb = new StringBuilder();

			// Each set flag adds its name plus ", ". For example, Active and Pending give "Active,
			// Pending, ", and the trim below cuts the last two characters to leave "Active,
			// Pending". With no flag set, flags stays null and prints as nothing.
			if(this.IsActive)
				flags += "Active, ";
			if(this.IsInActive)
				flags += "InActive, ";
			if(this.IsPending)
				flags += "Pending, ";
			if(this.IsPotential)
				flags += "Potential, ";

			if(!string.IsNullOrEmpty(flags))
				flags = flags.Substring(0, flags.Length - 2);

			// Only DTC, DEC and WWH_OBD produce output; any other type leaves the
			// builder empty, so an empty string comes back.
			ICDtc.ErrorCodeType type = this.Type;

			try
			{
				switch(type)
				{
				case ICDtc.ErrorCodeType.DTC:
				case ICDtc.ErrorCodeType.DEC:
					// StatusString is split into two 8-character halves, so it must hold at least
					// 16 characters; a shorter one throws, and the outer catch returns the error
					// marker.
					format = String.Format("\n{0}: ID: {1}  ST: {2} {3} {4}",
						TypeString, IdentityString, StatusString.Substring(0, 8),
						StatusString.Substring(8, 8), flags);
					// Hex widths pad the raw numbers, so Identity 0x1234 prints as 0x001234 and
					// Status 0x5 as 0x0005.
					valuesOnly = String.Format("\nValues: ID: 0x{0:X6} ST: 0x{1:X4}",
						Identity, Status);
					try
					{
						// An occurrence count of -1 leaves the OC part out of both lines.
						if(OccurCount != -1)
						{
							format += String.Format("  OC: {0}", OccurCountString);
							valuesOnly += String.Format("  OC: 0x{0:X2}", OccurCount);
						}
					}
					catch(HResultException)
					{
						// Ignore exception.
					}
					try
					{
						short year, month, day, hour, minute, second;
						GetTimeStamp(out year, out month, out day, out hour, out minute, out second);
						format += String.Format("  TS: {0}", TimeStamp);
						valuesOnly += String.Format("  TS: {0:d2} {1:d2} {2:d2} {3:d4} {4:d2} {5:d2}",
							year, month, day, hour, minute, second);
					}
					catch(HResultException)
					{
						// Ignore exception.
					}
					sb.AppendFormat(format);
					sb.AppendFormat(valuesOnly);
					break;

				case ICDtc.ErrorCodeType.WWH_OBD:
					format = String.Format("\n{0}: ID: {1}  ST: {2} {3}",
						TypeString, IdentityString, StatusString.Substring(0, 8),
						StatusString.Substring(8, 8));
					valuesOnly = String.Format("\nValues: ID: 0x{0:X6} ST: 0x{1:X4}",
						Identity, Status);
					try
					{
						format += String.Format(" SE: {0} {1}", SeverityString, SeverityDescrString);
						valuesOnly += String.Format(" SE: 0x{0:X2}", Severity);
					}
					catch(HResultException)
					{
						// Ignore exception.
					}
					try
					{
						format += String.Format(" CL: {0} {1}", ClassString, ClassDescrString);
						valuesOnly += String.Format(" CL: 0x{0:X2}", Class);
					}
					catch(HResultException)
					{
						// Ignore exception.
					}
					sb.AppendFormat(format);
					sb.AppendFormat(valuesOnly);
					break;
				}
			}
			catch(Exception e)
			{
				ex = e;
				object exObject = ex.Message;
				string traceMessage = MethodInfo.GetCurrentMethod().Name + " failed: {0}";
				SmapiTracer.TraceOut(TraceLevel.Warning, traceMessage, exObject);
				// This throws ObjectDisposedException when the object is disposed and exceptions
				// are configured; otherwise "\r\nError" is returned.
				AssertNotDisposed(ex);

				sb.Append("\r\nError");
			}

			return sb.ToString();
		}
        #endregion

		#region Overriden Protected Methods from class object

		/// <summary>
		/// Both branches only forward the flag to the base class, and the empty try keeps that call
		/// inside a finally block.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
				try
				{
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
					base.Dispose(disposing);
				}
			}
		}
        #endregion
   	}
}
