/*
 * Formats the identification fields of an ECU as labelled lines, and forwards disposal down to the
 * native wrapper base.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Smapi.Utils;

namespace Smapi.Types
{
	/// <summary>
	/// Implements ICEcuId interface.
	/// </summary>
	internal partial class CEcuId : NativeEcuWrapper, ICEcuId
	{
		#region Overridden public functions from base class Object

		/// <summary>
		/// This function formats a generic EcuId string.
		/// </summary>
		/// <returns>
		///		Ecu identification in a string.
		/// </returns>
		/// <remarks>
		///		Inherited from Object.
		/// </remarks>
		public override string ToString()
		{
			// Lines are appended one at a time, so a property getter that throws leaves the
			// earlier lines in place, and the catch adds the error marker after them.
			StringBuilder sb = new StringBuilder();

			try
			{
					// Labels are padded to one width so the colons line up in a single column.
					sb.Append("ECU Identification:");
					sb.AppendFormat("\r\nVehicleManufacturerSparepartNumber         : {0}", 
						VehicleManSparePartNo);
					sb.AppendFormat("\r\nVehicleManufacturerECUSoftwareNumber       : {0}", 
						VehicleManECUswNo);
					sb.AppendFormat("\r\nVehicleManufacturerECUSoftwareVersionNumber: {0}", 
						VehicleManECUswVerNo);
					sb.AppendFormat("\r\nVehicleManufacturerECUHardwareNumber       : {0}", 
						VehicleManECUhwNo);
					sb.AppendFormat("\r\nSystemSupplier                             : {0}", 
						SystemSupp);
					sb.AppendFormat("\r\nSystemSupplierECUHardwareNumber            : {0}", 
						SystemSuppECUhwNo);
					sb.AppendFormat("\r\nSystemSupplierECUHardwareVersionNumber     : {0}", 
						SystemSuppECUhwVerNo);
					sb.AppendFormat("\r\nSystemSupplierECUSoftwareNumber            : {0}", 
						SystemSuppECUswNo);
					sb.AppendFormat("\r\nSystemSupplierECUSoftwareVersionNumber     : {0}", 
						SystemSuppECUswVerNo);
					sb.AppendFormat("\r\nSystemNameOrEngineType                     : {0}", 
						SystemNameOrEngineType);
					sb.AppendFormat("\r\nECUManufacturingDate                       : {0}", 
						ECUManufacturingDate);
					sb.AppendFormat("\r\nVIN(Vehicle Identification Number)         : {0}", 
						VehicleIdNo);
					sb.AppendFormat("\r\nECUSerialNumber                            : {0}", 
						ECUSerialNo);
			}
			catch(Exception e)
			{
				object exception = e.Message;
				string traceMessage = MethodInfo.GetCurrentMethod().Name + " failed: {0}";
				SmapiTracer.TraceOut(TraceLevel.Warning, traceMessage, exception);
				// This throws ObjectDisposedException if the wrapper was disposed, or was built on
				// a null native pointer, and Configuration.UsingExceptions is set; otherwise the
				// text so far plus "\r\nError" is returned.
				AssertNotDisposed(e);

				sb.Append("\r\nError");
			}

			return sb.ToString();
		}
		#endregion

        #region Overrided Protected Methods from class object

		/// <summary>
		/// Each branch passes the flag down. NativeWrapper.Dispose then calls Release, and on the
		/// true path it also suppresses finalization.
		/// </summary>
		protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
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
