using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System;

using Smapi.Utils;

namespace Smapi
{
	internal partial class CDefaultEcu : CreatedErrorState, ICDefaultEcu
	{
		protected byte[]  _lastNegativeResult;
		protected CEcuInfo _ecuInfo;

		public unsafe CDefaultEcu(ICS_DefaultECU* defaultEcuInterface) : base(defaultEcuInterface)
		{
			bool success = false;
			try
			{
				// An empty array, never null, so LastNegativeResponse can copy it without a null
				// check.
				_lastNegativeResult = new byte[0];
				_ecuInfo = new CEcuInfo();
				
				success = true;
			}
			finally
			{
				//avoid leaking memory if construction was aborted due to an exception
				if(success == false)
				{
					// If a field initializer throws, this releases the native pointer, because the
					// caller never receives the object.
					base.Dispose(true);
				}
			}
			
			return;
		}
		

		protected override unsafe void Release()
		{
			string methodName = string.Empty;
			object parameters;

			//lock multi threaded access to this section
			try
			{
				// Locks on the instance so concurrent Release calls do not both log and clear.
				Monitor.Enter(this);

				// After the first Release, later calls skip the clearing and only set the flag
				// again.
				if (_disposed == false)
				{
					_nativeInterface = null;

					methodName = this.GetType().Name + "::Release.";
					SmapiTracer.TraceOut(TraceLevel.Info, methodName);
				}

				return;
			}// End of try-block
			catch(Exception exception)
			{
				parameters = exception.Message;
				methodName = this.GetType().Name + "::Release: {0}.";
				SmapiTracer.TraceOut(TraceLevel.Warning, methodName, parameters);

				return;
			}
			finally
			{
				// Set in finally, so even a failed release counts as disposed and is not tried
				// again.
				_disposed = true; //Set the flag here in this transaction-like case to avoid multiple access.

				//unlock multi threaded access again
				Monitor.Exit(this);
			}
		}	// End of method Release()


		public override string ToString()
		{
			StringBuilder builder = null;
			int index;

			//initialize for safety
			string returnValue = null;

			builder = null;
			Exception exception = null;

			returnValue = string.Empty;    //For the case that there is no data.

			try
			{
				builder = new StringBuilder();
				
				builder.AppendFormat("Default ECU:");					
				builder.AppendFormat("\r\nSCOMM type : {0}", ClassType());					
				builder.AppendFormat("\r\nECU address: 0x{0:X2}", CANAddress);
				builder.AppendFormat("\r\nProtocol   : {0}", (ProtocolType)Protocol);
				builder.AppendFormat("\r\nConnect response: ");

				//for safety 
				builder.AppendFormat("Size: {0,4}  Vect: ", ConnectResponse.Length);
				// At most 13 bytes are shown; 13 bytes or more add " ...", even when exactly 13
				// were printed.
				for(index = 0; index < ConnectResponse.Length  &&  index < 13; index++)
				{
					builder.AppendFormat("0x{0:X2} ", ConnectResponse[index]);
				}

				if(ConnectResponse.Length >= 13)
				{
					builder.AppendFormat(" ...");
				}

				returnValue = builder.ToString();			
			}       //End of try-block.
			catch (Exception exception1)
			{
				exception = exception1;

				//Do proper exception handling to avoid unmanaged exception that causes crashing.
				object parameters = exception.Message;
				string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name + " failed: {0}";
				SmapiTracer.TraceOut(TraceLevel.Warning, methodName, parameters);

				// Throws ObjectDisposedException here if disposed and exceptions are on; otherwise
				// "Error" is returned.
				AssertNotDisposed(exception);
				
				returnValue = "Error";
			}	//End of catch(Exception).

			return returnValue;
		}		//End of ToString() method.


		public virtual byte[] LastNegativeResponse
		{
			get
			{
				//initialize for safety
				byte [] result = new byte[0];

				try
				{	
					//create local copy
					byte[] sourceData = _lastNegativeResult;
					// A copy is returned, so callers cannot change the stored response.
					int lenght = sourceData.Length;
					result = new byte[lenght];
					Array.Copy(sourceData, result, lenght);
				}
				catch(Exception exception)
				{
					object parameters = exception.Message;
					string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name + " failed: {0}";
					SmapiTracer.TraceOut(TraceLevel.Error, methodName, parameters);

					result = new byte[0];
				}

				return result;
			}
		}//End of LastNegativeResponse property accessor.
		
		
		public virtual CEcuInfo EcuInfo
		{
			get
			{
				return _ecuInfo;
			}
		}//End of EcuInfo property accessor.

		
		public virtual unsafe ICS_DefaultECU * Pointer
		{
			get
			{
				return _nativeInterface;
			}
		}// End of Pointer property accessor.

		#region implementation of interface ISCCBaseInterface methods

		/// <param name="disposing">true for deterministic disposal, false for finalization
		/// 
		/// The Dispose(bool disposing) method is the main function responsible for cleaning up 
		/// managed and unmanaged resources. The disposing parameter allows this function to be 
		/// called from Dispose() (to force deterministic disposal) or from a destructor to force 
		/// non-deterministic disposal.
		/// </param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			//Releasing unmanaged resources concerning this inner wrapper object.
			//This method has to be called as the last part of the destructor/dispose method.
			base.Dispose(disposing);

			return;
		}

		#endregion
	}//End of class CDefaultEcu.
}//End of namespace Smapi.
