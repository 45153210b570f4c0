/*
 * Defines the exceptions that carry a ScommHResult code, plus an error group, an error action and
 * the name of the source method. HResultException is the shared base: each subclass sets a fixed
 * ScommHResult in its constructors and adds its own data, such as a negative response code with a
 * looked-up description and the raw response bytes, a function error code, a function result text,
 * or a list of SOPS errors. The ToString overrides each build a report with one labelled field per
 * line. NoException derives from ApplicationException directly and holds only a code, and
 * CSopsError is the read-only entry that SopsException carries.
 */
using System;
using System.Text;


namespace Smapi.Errors
{
	#region NoException

	/// <summary>
	/// Derives from ApplicationException, not HResultException, so it has no error group, action or
	/// source method, and a catch of HResultException does not catch it.
	/// </summary>
	internal class NoException : System.ApplicationException
	{

		private ScommHResult _hr;
	
		public NoException(string message, ScommHResult hr) : base(message)
		{
			_hr = hr;
		}


		/// <summary>
		/// With no message argument the base constructor chooses the message text.
		/// </summary>
		public NoException(ScommHResult hr)
		{
			_hr = hr;
		}


		/// <summary>
		/// A member with the same name hides the inherited Exception.HResult, so reading HResult
		/// through an Exception reference gives the base value and not this ScommHResult.
		/// </summary>
		public virtual ScommHResult HResult
		{ 
			get
			{
				return _hr;
			}
			set
			{
				_hr = value;
			}
		}

	}//NoException

	#endregion NoException


	#region HResultException

	/// <summary>
	/// Every constructor sets all four fields, so SourceMethod is never null after construction and
	/// group and action fall back to NotDefined when not given.
	/// </summary>
	public class HResultException : System.ApplicationException
	{

		private ScommHResult _hr;
		private ErrorGroup _errorGroup;
		private ErrorAction _errorAction;
		private string _sourceMethodName;
	
		public HResultException(string message, ScommHResult hr, ErrorGroup errorGroup, ErrorAction errorAction) : base(message)
		{
			_hr = hr;
			_errorGroup = errorGroup;
			_errorAction = errorAction;
			_sourceMethodName = String.Empty;
		}


		public HResultException(string message, ScommHResult hr) : base(message)
		{
			_hr = hr;
			_errorGroup = ErrorGroup.NotDefined;
			_errorAction = ErrorAction.NotDefined;
			_sourceMethodName = String.Empty;
		}


		/// <summary>
		/// An exception built only from a message or an inner exception gets EN_FAIL as its code.
		/// </summary>
		public HResultException(string message, Exception innerException) : base(message, innerException)
		{
			_hr = ScommHResult.EN_FAIL;
			_errorGroup = ErrorGroup.NotDefined;
			_errorAction = ErrorAction.NotDefined;
			_sourceMethodName = String.Empty;
		}


		public HResultException(string message) : base(message)
		{
			_hr = ScommHResult.EN_FAIL;
			_errorGroup = ErrorGroup.NotDefined;
			_errorAction = ErrorAction.NotDefined;
			_sourceMethodName = String.Empty;
		}


		public HResultException(Exception innerException) : base("Unspecified error.", innerException)
		{
			_hr = ScommHResult.EN_FAIL;
			_errorGroup = ErrorGroup.NotDefined;
			_errorAction = ErrorAction.NotDefined;
			_sourceMethodName = String.Empty;
		}


		public HResultException() : base("Unspecified error.")
		{
			_hr = ScommHResult.EN_FAIL;
			_errorGroup = ErrorGroup.NotDefined;
			_errorAction = ErrorAction.NotDefined;
			_sourceMethodName = String.Empty;
		}


		/// <summary>
		/// Like in NoException, this hides the base Exception.HResult, so the override of ToString
		/// reads this typed value.
		/// </summary>
		public virtual ScommHResult HResult
		{ 
			get
			{
				return _hr;
			}
			set
			{
				_hr = value;
			}
		}


		public virtual ErrorGroup ErrorGroup
		{ 
			get
			{
				return _errorGroup;
			}
			set
			{
				_errorGroup = value;
			}
		}


		public virtual ErrorAction ErrorAction
		{ 
			get
			{
				return _errorAction;
			}
			set
			{
				_errorAction = value;
			}
		}


		/// <summary>
		/// Stays empty unless a caller sets it after construction; no constructor takes a method
		/// name.
		/// </summary>
		public virtual string SourceMethod
		{ 
			get
			{
				return _sourceMethodName;
			}
			set
			{
				_sourceMethodName = value;
			}
		}


		/// <summary>
		/// Writes each field on its own line with CRLF breaks. The code is printed both by enum
		/// name and as 8 hex digits through a uint cast, so a code value of 5 appears as
		/// "0x00000005".
		/// </summary>
		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();

			buf.AppendFormat("{0}", this.GetType().Name);

			buf.AppendFormat("\r\nMessage          : {0}", this.Message);
			buf.AppendFormat("\r\nSource component : {0}.", this.Source);
			buf.AppendFormat("\r\nSource method    : {0}.", this.SourceMethod);
			buf.AppendFormat("\r\nHResult          : {0}, 0x{1:X8}.", 
				((ScommHResult)this.HResult).ToString(), 
				(uint)this.HResult);
			buf.AppendFormat("\r\nError group      : {0}.", ((ErrorGroup)this.ErrorGroup).ToString());
			buf.AppendFormat("\r\nError action     : {0}.", ((ErrorAction)this.ErrorAction).ToString());

			return buf.ToString();
		}//end ToString

	}//end HResultException

	#endregion HResultException



	#region NegativeResponseException

	public partial class NegativeResponseException : HResultException
	{
		/// <summary>
		/// Code and description are kept in step: both are set only through the ResponseCode
		/// setter.
		/// </summary>
		private byte _negativeCode;
		private string _negativeDescription;
		private byte[] _receivedResponse;
	
		/// <summary>
		/// Sets the code through the property rather than the field, so that _negativeDescription
		/// is filled from the lookup for 0x00 instead of staying null.
		/// </summary>
		public NegativeResponseException() : base("Negative response received from the ECU.", ScommHResult.SN_FALSE)
		{
			ResponseCode = 0x00;
			_receivedResponse = new byte[0];
		}


		public virtual byte ResponseCode
		{ 
			get
			{
				return _negativeCode;
			}
			set
			{
				// Each assignment also replaces the description, so a code set after construction
				// never keeps the text of the previous code.
				_negativeCode = value;
				_negativeDescription =
					Utils.CScommUtilities.GetNegativeResponseDefinition( value );
			}
		}


		public virtual string ResponseCodeDescription
		{ 
			get
			{
				return _negativeDescription;
			}
		}

		/// <summary>
		/// A null assignment is stored as an empty array, so ToString and callers can read Length
		/// without a null check.
		/// </summary>
		public virtual byte[] ReceivedResponse
		{ 
			get
			{
				return _receivedResponse;
			}
			set
			{
				if( value != null)
				{
					_receivedResponse = value;
				}
				else
				{
					_receivedResponse = new byte [0];
				}
			}
		}

		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();

			buf.AppendFormat("{0}", this.GetType().Name);

			buf.AppendFormat("\r\nMessage              : {0}", this.Message);
			buf.AppendFormat("\r\nSource component     : {0}.", this.Source);
			buf.AppendFormat("\r\nSource method        : {0}.", this.SourceMethod);
			// The byte is widened to Int16 and printed with two hex digits, so a code of 0x31
			// appears as "0x31".
			buf.AppendFormat("\r\nResponse code        : 0x{0:X2}.", Convert.ToInt16(ResponseCode));
			buf.AppendFormat("\r\nResponse code descr. : {0}", ResponseCodeDescription);
			// The raw bytes are turned into text by ByteArrayToString; an empty array comes from
			// the constructor or from a null assignment.
			buf.AppendFormat("\r\nReceived response    : {0}", ByteArrayToString(ReceivedResponse));
			buf.AppendFormat("\r\nHResult              : {0}, 0x{1:X8}.", 
				((ScommHResult)this.HResult).ToString(), 
				(uint)this.HResult);

			buf.AppendFormat("\r\nError group          : {0}.", ((ErrorGroup)this.ErrorGroup).ToString());
			buf.AppendFormat("\r\nError action         : {0}.", ((ErrorAction)this.ErrorAction).ToString());

			return buf.ToString();
		}//end ToString

	}//end NegativeResponseException

	#endregion NegativeResponseException

	
	#region MissingDataException

	/// <summary>
	/// Adds no fields; only the code SN_MISSING tells it apart from its base.
	/// </summary>
	public class MissingDataException : HResultException
	{
		public MissingDataException(string message, ErrorGroup errorGroup, ErrorAction errorAction) : base(message, ScommHResult.SN_MISSING, errorGroup, errorAction)
		{
		}


		public MissingDataException(string message) : base(message, ScommHResult.SN_MISSING)
		{
		}


		public MissingDataException() : base("Requested data is missing.", ScommHResult.SN_MISSING)
		{
		}

	}//end MissingDataException
	#endregion MissingDataException



	#region FunctionErrorException

	public class FunctionErrorException : HResultException
	{

		private int _functionErrorCode;
		private string _functionErrorDescription;
		

		/// <summary>
		/// The exception message is the fixed prefix plus functionErrorDescription, so a
		/// description "timeout" gives "ECU-function indicates an error: timeout"; the message
		/// argument is not part of it.
		/// </summary>
		public FunctionErrorException(string message, ErrorGroup errorGroup, ErrorAction errorAction, int functionErrorCode, string functionErrorDescription) : base("ECU-function indicates an error: " + functionErrorDescription, ScommHResult.SN_FUNCTION_ERROR, errorGroup, errorAction)
		{
			_functionErrorCode = functionErrorCode;
			_functionErrorDescription = functionErrorDescription;
		}

		/// <summary>
		/// Constructors without a code leave it at 0 and the description empty.
		/// </summary>
		public FunctionErrorException(string message, ErrorGroup errorGroup, ErrorAction errorAction) : base(message, ScommHResult.SN_FUNCTION_ERROR, errorGroup, errorAction)
		{
			_functionErrorCode = 0;
			_functionErrorDescription = String.Empty;
		}


		public FunctionErrorException(string message) : base(message, ScommHResult.SN_FUNCTION_ERROR)
		{
			_functionErrorCode = 0;
			_functionErrorDescription = String.Empty;
		}


		public FunctionErrorException() : base("ECU-function indicates an error.", ScommHResult.SN_FUNCTION_ERROR)
		{
			_functionErrorCode = 0;
			_functionErrorDescription = String.Empty;
		}


		public int FunctionErrorCode
		{ 
			get
			{
				return _functionErrorCode;
			}
			set
			{
				_functionErrorCode = value;
			}
		}


		public string FunctionErrorDescription
		{ 
			get
			{
				return _functionErrorDescription;
			}
			set
			{
				_functionErrorDescription = value;
			}
		}


		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();

			buf.AppendFormat("{0}", this.GetType().Name);

			buf.AppendFormat("\r\nMessage             : {0}", this.Message);
			buf.AppendFormat("\r\nSource component    : {0}.", this.Source);
			buf.AppendFormat("\r\nSource method       : {0}.", this.SourceMethod);
			// Printed as eight hex digits of the int, so 255 gives "0x000000FF" and -1 gives
			// "0xFFFFFFFF". The description is not a line here; it shows only inside Message when
			// the first constructor built it.
			buf.AppendFormat("\r\nFunction error code : 0x{0:X8}.", this.FunctionErrorCode);
			buf.AppendFormat("\r\nHResult             : {0}, 0x{1:X8}.", 
				((ScommHResult)this.HResult).ToString(), 
				(uint)this.HResult);
			buf.AppendFormat("\r\nError group         : {0}.", ((ErrorGroup)this.ErrorGroup).ToString());
			buf.AppendFormat("\r\nError action        : {0}.", ((ErrorAction)this.ErrorAction).ToString());

			return buf.ToString();
		}//end ToString

	}//end FunctionErrorException
	#endregion FunctionErrorException



	#region FunctionFailedResultException

	public class FunctionFailedResultException : HResultException
	{
		private string _functionResult;
		

		/// <summary>
		/// Like FunctionErrorException, the message is built from the fixed prefix and
		/// functionResult, so a result "3" gives "ECU-function failed with an available result: 3".
		/// </summary>
		public FunctionFailedResultException(string message, ErrorGroup errorGroup, ErrorAction errorAction, string functionResult) : base("ECU-function failed with an available result: " + functionResult, ScommHResult.SN_FUNCTION_FAILED_RESULT, errorGroup, errorAction)
		{
			_functionResult = functionResult;
		}

		public FunctionFailedResultException(string message, ErrorGroup errorGroup, ErrorAction errorAction) : base(message, ScommHResult.SN_FUNCTION_FAILED_RESULT, errorGroup, errorAction)
		{
			_functionResult = String.Empty;
		}


		public FunctionFailedResultException(string message) : base(message, ScommHResult.SN_FUNCTION_FAILED_RESULT)
		{
			_functionResult = String.Empty;
		}


		public FunctionFailedResultException() : base("ECU-function failed with an available result.", ScommHResult.SN_FUNCTION_FAILED_RESULT)
		{
			_functionResult = String.Empty;
		}


		public string FunctionResult
		{ 
			get
			{
				return _functionResult;
			}
			set
			{
				_functionResult = value;
			}
		}


		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();

			buf.AppendFormat("{0}", this.GetType().Name);

			buf.AppendFormat("\r\nMessage          : {0}", this.Message);
			buf.AppendFormat("\r\nSource component : {0}.", this.Source);
			buf.AppendFormat("\r\nSource method    : {0}.", this.SourceMethod);
			// Printed as given; it is empty for any exception built with one of the three shorter
			// constructors.
			buf.AppendFormat("\r\nFunction result  : {0}", this.FunctionResult);
			buf.AppendFormat("\r\nHResult          : {0}, 0x{1:X8}.", 
				((ScommHResult)this.HResult).ToString(), 
				(uint)this.HResult);
			buf.AppendFormat("\r\nError group      : {0}.", ((ErrorGroup)this.ErrorGroup).ToString());
			buf.AppendFormat("\r\nError action     : {0}.", ((ErrorAction)this.ErrorAction).ToString());

			return buf.ToString();
		}//end ToString

	}//end FunctionFailedResultException
	#endregion FunctionFailedResultException



	#region SopsException

	/// <summary>
	/// Immutable after construction: both properties are read-only, and one entry stands for one
	/// distinct error with its repeat count.
	/// </summary>
	internal class CSopsError : ICSopsError
	{
		private string _description;
		private int _occurrences;
			
		public CSopsError(string description, int occurrences)
		{
			_description = description;
			_occurrences = occurrences;
		}


		public virtual string Description
		{ 
			get
			{
				return _description;
			}
		}


		public virtual int Occurrences
		{ 
			get
			{
				return _occurrences;
			}
		}


		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();

			// D4 pads the count to at least four digits, so 7 becomes "0007", while 12345 is
			// printed in full.
			buf.AppendFormat("SOPS Error: Times occurred {0:D4}: {1}", _occurrences, _description);

			return buf.ToString();
		}//end ToString

	}//end CSopsError

	/// <summary>
	/// Does not override ToString, so the inherited report shows the message, code, group and
	/// action but not the SopsErrors entries.
	/// </summary>
	public class SopsException : HResultException
	{
		private ICSopsError[] _sopsErrors;
		

		/// <summary>
		/// Every constructor that takes a message puts "Errors encountered in SOPS object: " in
		/// front of it, and only this one lets the caller pick the code; the others use EN_FAIL.
		/// </summary>
		public SopsException(string message, ScommHResult hr, ICSopsError[] errors, ErrorGroup errorGroup, ErrorAction errorAction) : base("Errors encountered in SOPS object: " + message, hr, errorGroup, errorAction)
		{
			// Keeps the caller's array reference as it is, so a null argument leaves SopsErrors
			// null, unlike the parameterless constructor.
			_sopsErrors = errors;
		}


		public SopsException(string message, ICSopsError[] errors, ErrorGroup errorGroup, ErrorAction errorAction) : base("Errors encountered in SOPS object: " + message, ScommHResult.EN_FAIL, errorGroup, errorAction)
		{
			_sopsErrors = errors;
		}


		public SopsException(string message, ICSopsError[] errors) : base("Errors encountered in SOPS object: " + message, ScommHResult.EN_FAIL)
		{
			_sopsErrors = errors;
		}


		public SopsException() : base("Error encountered in SOPS object.", ScommHResult.EN_FAIL)
		{
			_sopsErrors = new ICSopsError[0];
		}


		/// <summary>
		/// Returns the stored array itself, so changes a caller makes to its elements are seen by
		/// every later reader of this exception.
		/// </summary>
		public virtual ICSopsError[] SopsErrors
		{ 
			get
			{
				return _sopsErrors;
			}
		}

	}//end SopsException
	#endregion SopsException
}//end namespace
