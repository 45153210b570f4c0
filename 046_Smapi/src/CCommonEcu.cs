using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

using Smapi.Errors;
using Smapi.Sops;
using Smapi.Types;
using Smapi.Utils;
using Smapi;


using System;
namespace Smapi
{
	internal partial class CCommonEcu : CDefaultEcu, ICCommonEcu
	{	
		protected unsafe ICS_CommonECU * _nativeCommonEcu;

		public unsafe CCommonEcu(ICS_CommonECU * commonEcuInterface) : base((ICS_DefaultECU *)commonEcuInterface)
		{
			bool success = false;
			try
			{
				// Points to the same native object as the base pointer, only typed as the common
				// interface.
				_nativeCommonEcu = commonEcuInterface;
				
				success = true;
			}
			finally
			{
				if(success == false)
				{
					//avoid leaking memory if construction was aborted due to an exception
					base.Dispose(true);
				}
			}
			
			return;
		}

		
		public override void SetDisposed()
		{
			string methodName = this.GetType().Name + "::SetDisposed.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, methodName);
			
			// Cleared before the base release so the typed pointer is not left live after
			// disposal.
			InvalidateNativePointer();
			
			base.Release();
			
			return;
		}
		

		private unsafe void InvalidateNativePointer()
		{
			try
			{
				//lock multi threaded access to this section
				Monitor.Enter(this);

				_nativeCommonEcu = null;
			}
			finally
			{
				//unlock multi threaded access again
				Monitor.Exit(this);
			}
		}

		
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
				
				// Any property that throws turns the whole text into "Error", not a partial
				// description.
				builder.AppendFormat("Common ECU: {0} {1}", FamilyName, EcuName);					
				builder.AppendFormat("\r\nSCOMM type  : {0}", ClassType());					
				builder.AppendFormat("\r\nECU address : 0x{0:X2}", CANAddress);
				builder.AppendFormat("\r\nECU filename: {0}", EcuFileName);
				builder.AppendFormat("\r\nKey filename: {0}", KeyFileName);
				builder.AppendFormat("\r\nXML version : {0}", XmlVersion);
				builder.AppendFormat("\r\nServer state: {0}", (ICCommonEcu.ServerStateValue)ServerState);
				builder.AppendFormat("\r\nProtocol    : {0}", (ProtocolType)Protocol);
				builder.AppendFormat("\r\nConnect response: ");

				//for safety 
				builder.AppendFormat("Size: {0,4}  Vect: ", ConnectResponse.Length);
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

				AssertNotDisposed(exception);
				
				returnValue = "Error";
			}	//End of catch(Exception).

			return returnValue;
		}		//End of ToString() method.
		
		
		public virtual ScommHResult GetProperties(ref ICSops sops, out ICUserDataBlock infoBlock)
		{
			string userId = string.Empty;
			string authContext = string.Empty;

			// Short overloads pass empty user and auth context strings to the full overloads.
			return GetProperties(ref sops, out infoBlock, userId, authContext);
		}// End of GetProperties() function.
		

		public virtual ScommHResult ReadProperties(ref ICSops sops, out ICUserDataBlock infoBlock)
		{
			string id      = string.Empty;
			string authContext = string.Empty;

			return ReadProperties(ref sops, out infoBlock, id, authContext);
		}// End of ReadProperties() function.
		
		
		public virtual ScommHResult AdjustProperties(ref ICSops sops, out ICUserDataBlock infoBlock)
		{
			string userId = string.Empty;
			string authContext = string.Empty;

			return AdjustProperties(ref sops, out infoBlock, userId, authContext);
		}// End of AdjustProperties() function.
		

		public virtual ScommHResult WriteProperties(ref ICSops sops, out ICUserDataBlock infoBlock, string mode)
		{
			string userId = string.Empty;
			string authContext = string.Empty;

			return WriteProperties(ref sops, out infoBlock, mode, userId, authContext);
		}// End of WriteProperties() function.
		
		
		public virtual ScommHResult GenericPSM(ref ICSops sops, out ICUserDataBlock infoBlock, string filename)
		{
			string id      = string.Empty;
			string authContext = string.Empty;

			return GenericPSM(ref sops, out infoBlock, filename, id, authContext);
		}


		public virtual ScommHResult ReadProgress(string functionName, out string result)
		{
			string progressId = string.Empty;

			return ReadProgress(functionName, out result, progressId);
		}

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
			try
			{
				// Clearing the typed pointer must not stop the base release, so the base call sits
				// in finally.
				InvalidateNativePointer();
			}
			finally
			{
				//Releasing unmanaged resources concerning this inner wrapper object.
				//This method has to be called as the last part of the destructor/dispose method.
				base.Dispose(disposing);
			}

			return;
		}

		#endregion
	} //End of class CCommonEcu.
} //End of namespace Smapi.
