using System.Runtime.InteropServices;

using Smapi;
using Smapi.Utils;

namespace Smapi.Errors
{
	/// <summary>
	/// The CErrorInfo class provides information
	/// associated with the throwing of exceptions.
	/// </summary>	
	internal partial class CErrorInfo : ErrorInfoHandle, ICErrorInfo
	{
		private string _classType;
		private ScommHResult _error;
		private string _what;
		private byte _negativeResponse;
		private ErrorGroup _errorGroup;
		private ErrorAction _errorAction;

		#region implementation of interface ICErrorInfo 

		public override string ClassType()
		{
			return _classType;
		}// End of ClassType().


		public virtual ScommHResult Error
		{
			get
			{
				return _error;
			}
		}// End of Error property accessor.


		public virtual string What
		{
			get
			{
				return _what;
			}
		}// End of What property accessor.

		
		public virtual byte NegativeResponse
		{
			get
			{
				return _negativeResponse;
			}
		}

		
		public virtual ErrorGroup ErrorGroup
		{
			get
			{
				return _errorGroup;
			}
		}

		
		public virtual ErrorAction ErrorAction
		{
			get
			{
				return _errorAction;
			}
		}

		#endregion


		#region internal methods

		internal void SetError(ScommHResult scommHResult)
		{
			_error = scommHResult;
			
			return;
		}

		internal void SetMessage(string message)
		{
			_what = message;
			
			return;
		}

		internal void SetNegativeResponse(byte negativeResponse)
		{
			_negativeResponse = negativeResponse;
			
			return;
		}

		internal void SetErrorGroup(ErrorGroup errorGroup)
		{
			_errorGroup = errorGroup;
			
			return;
		}

		internal void SetErrorAction(ErrorAction errorAction)
		{
			_errorAction = errorAction;
			
			return;
		}
		#endregion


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
	} //End of class CErrorInfo.
} //End of namespace Smapi.Errors
