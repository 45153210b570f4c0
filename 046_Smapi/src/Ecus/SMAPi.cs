/*
 * Wraps native SCOMM interface pointers in managed classes that share one disposal and
 * error-handling scheme, and defines plain data holders for hardware information. Each ECU class
 * casts its own native pointer to ICS_CommonECU* for CCommonEcu, and its Dispose(bool) runs the
 * base disposal on both paths. DisposableNativeObject and DisposableHardwareObject hold a raw
 * pointer and treat a null pointer as already disposed. They route both Dispose() and the
 * finalizer into Release, and turn caught exceptions into thrown managed exceptions or an EN_FAIL
 * result depending on Configuration.UsingExceptions. NativeErrorObject keeps error details with
 * flags marking which were set.
 */
#define SCOMM_TRACE
using Microsoft.VisualC;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace Smapi.Ecus
{
	/// <summary>
	/// Wraps an ICS_TCO pointer; a C# pointer cast keeps the address unchanged, so CCommonEcu
	/// receives the same native object viewed as the common ECU type.
	/// </summary>
	internal class CTCO : Smapi.CCommonEcu, Smapi.Ecus.ICTCO
	{
		public unsafe CTCO(ICS_TCO* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		/// <summary>
		/// With e true, the finally block runs base.Dispose(true) as the try returns, and that
		/// early return keeps base.Dispose(false) from also running; with e false only
		/// base.Dispose(false) runs, so each call reaches the base exactly once.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_TCOSC1 pointer.
	/// </summary>
	internal class CTCOSC1 : Smapi.CCommonEcu, Smapi.Ecus.ICTCOSC1
	{
		public unsafe CTCOSC1(ICS_TCOSC1* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_TCOSC2 pointer.
	/// </summary>
	internal class CTCOSC2 : Smapi.CCommonEcu, Smapi.Ecus.ICTCOSC2
	{
		public unsafe CTCOSC2(ICS_TCOSC2* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_C200 pointer.
	/// </summary>
	internal class CC200 : Smapi.CCommonEcu, Smapi.Ecus.ICC200
	{
		public unsafe CC200(ICS_C200* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_TPM pointer.
	/// </summary>
	internal class CTPM : Smapi.CCommonEcu, Smapi.Ecus.ICTPM
	{
		public unsafe CTPM(ICS_TPM* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_WTA pointer.
	/// </summary>
	internal class CWTA : Smapi.CCommonEcu, Smapi.Ecus.ICWTA
	{
		public unsafe CWTA(ICS_WTA* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_ZF pointer.
	/// </summary>
	internal class CZF : Smapi.CCommonEcu, Smapi.Ecus.ICZF
	{
		public unsafe CZF(ICS_ZF* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_TEST pointer.
	/// </summary>
	internal class CTEST : Smapi.CCommonEcu, Smapi.Ecus.ICTEST
	{
		public unsafe CTEST(ICS_TEST* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_ZF3 pointer.
	/// </summary>
	internal class CZF3 : Smapi.CCommonEcu, Smapi.Ecus.ICZF3
	{
		public unsafe CZF3(ICS_ZF3* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_BMU5 pointer.
	/// </summary>
	internal class CBMU5 : Smapi.CCommonEcu, Smapi.Ecus.ICBMU5
	{
		public unsafe CBMU5(ICS_BMU5* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
	/// <summary>
	/// Same wrapper shape as CTCO, over an ICS_BCI1 pointer; any new ECU wrapper should keep this
	/// single base.Dispose call per path.
	/// </summary>
	internal class CBCI1 : Smapi.CCommonEcu, Smapi.Ecus.ICBCI1
	{
		public unsafe CBCI1(ICS_BCI1* pEcu) : base((ICS_CommonECU*)pEcu)
		{
		}
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
namespace Smapi
{
	using Smapi.Errors;
	using Smapi.Utils;
	using System.IO;

	internal partial class DisposableNativeObject : System.IDisposable
	{
		/// <summary>
		/// Raw pointer to the native functional-services interface, stored exactly as passed to the
		/// constructor and returned unchanged by GetPointer.
		/// </summary>
		protected unsafe ICS_FunctionalServices* _nativeInterface;

		/// <summary>
		/// Read by AssertNotDisposed and HandleException to pick the disposed-object path; the
		/// constructor sets it to true when the pointer is null.
		/// </summary>
		protected bool _disposed;

		/// <summary>
		/// Explicit-disposal path reached through Dispose(true): traces, calls Release, then
		/// suppresses finalization so the finalizer does not call Release again later.
		/// </summary>
		private void OnDispose()
		{
			SmapiTracer.TraceOut(TraceLevel.Verbose, GetType().Name + "::Dispose.");
			this.Release();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer path reached from the destructor through Dispose(false); it runs on the
		/// finalizer thread, where managed objects this one refers to may already have been
		/// finalized.
		/// </summary>
		private void OnFinalize()
		{
			SmapiTracer.TraceOut(TraceLevel.Verbose, GetType().Name + "::Finalize.");
			this.Release();
		}

		/// <summary>
		/// Calls Release without suppressing finalization, so if the object is later collected
		/// without Dispose, the finalizer still reaches Release through OnFinalize.
		/// </summary>
		public virtual void SetDisposed()
		{
			SmapiTracer.TraceOut(TraceLevel.Verbose, GetType().Name + "::SetDisposed.");
			this.Release();
		}

		/// <summary>
		/// Returns the stored pointer with no disposed check, so a caller can receive null from an
		/// object built with a null pointer.
		/// </summary>
		public virtual unsafe ICS_FunctionalServices* GetPointer()
		{
			return this._nativeInterface;
		}

		/// <summary>
		/// Looks only at _disposed. When it is set the error is always traced, but
		/// ObjectDisposedException (with e as inner exception) is thrown only if
		/// Configuration.UsingExceptions is true; otherwise the method returns and the caller
		/// continues.
		/// </summary>
		protected virtual void AssertNotDisposed(Exception e)
		{
			if (this._disposed)
			{
				string name = GetType().Name;
				string format = "Using disposed {0} object.";
				SmapiTracer.TraceOut(TraceLevel.Error, format, name);
				if (Configuration.UsingExceptions)
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in " + name + " object.", e);
				}
			}
		}

		/// <summary>
		/// Matches the exception by its short type name, so only an exception whose runtime type is
		/// named exactly SEHException (the interop type for native structured exceptions) takes
		/// this path; e must not be null, since e.GetType() would throw first.
		/// </summary>
		protected virtual void AssertScommExisting(Exception e)
		{
			string message = string.Empty;
			string typeName = e.GetType().Name;
			if (0 == string.Compare(typeName, "SEHException"))
			{
				message = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
				SmapiTracer.TraceOut(TraceLevel.Error, message);
				// Without exception mode the problem is only traced and the method returns
				// normally.
				if (Configuration.UsingExceptions)
				{
					throw new FileNotFoundException("SCOMM_APP.dll is missing.");
				}
			}
		}

		/// <summary>
		/// StackFrame(1) is the frame of whoever called ResetSourceMethod, so e.SourceMethod gets
		/// that caller's name; for example a call from a method named Foo stores "Foo".
		/// </summary>
		protected virtual void ResetSourceMethod(Smapi.Errors.HResultException e)
		{
			StackFrame stackFrame = new StackFrame(1, false);
			MethodBase method = stackFrame.GetMethod();
			e.SourceMethod = method.Name;
		}

		/// <summary>
		/// Decision order: a NoException hands back its own HResult untouched; otherwise exception
		/// mode either throws ObjectDisposedException for a disposed object or wraps e in
		/// HResultException, and non-exception mode traces and returns EN_FAIL.
		/// </summary>
		protected virtual ScommHResult HandleException(Exception e)
		{
			string name;
			NoException noException = e as NoException;
			if (noException != null)
			{
				return noException.HResult;
			}
			name = GetType().Name;
			// In exception mode this method never returns a value for a non-NoException input;
			// every such path ends in a throw.
			if (Configuration.UsingExceptions)
			{
				if (this._disposed)
				{
					string format = "Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, format, name);
					// The disposed check comes first so a call on a disposed object is reported as
					// such rather than as the underlying native error.
					throw new ObjectDisposedException("Inner object is null (disposed) in " + name + " object.", e);
				}
				string message = e.Message;
				SmapiTracer.TraceOut(TraceLevel.Error, message);
				throw new Smapi.Errors.HResultException(e);
			}
			// Non-exception mode traces either the disposed-object message or e.Message, never
			// both.
			if (this._disposed)
			{
				SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", name);
			}
			else
			{
				string message2 = e.Message;
				SmapiTracer.TraceOut(TraceLevel.Error, message2);
			}
			// Every non-NoException error collapses to EN_FAIL here; the original exception
			// survives only as its traced message.
			return Smapi.Errors.ScommHResult.EN_FAIL;
		}

		/// <summary>
		/// The flag tells explicit disposal (true) from finalization (false); subclasses override
		/// this and must still call the base so one of OnDispose or OnFinalize runs.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				this.OnDispose();
				return;
			}
			this.OnFinalize();
		}

		/// <summary>
		/// Runs the explicit path and then suppresses finalization; OnDispose has already
		/// suppressed it, so the second call has no further effect.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs only if finalization was not suppressed, and takes the false path so OnFinalize,
		/// not OnDispose, calls Release.
		/// </summary>
		~DisposableNativeObject()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// A null pointer makes the object count as disposed from the start, so AssertNotDisposed
		/// and HandleException report it as disposed before any native call.
		/// </summary>
		public unsafe DisposableNativeObject(ICS_FunctionalServices* nativeInterface)
		{
			this._nativeInterface = nativeInterface;
			_disposed = (nativeInterface == null);
		}
	}

	/// <summary>
	/// Adds ClassType to the native base and sits between DisposableNativeObject and the concrete
	/// wrappers in the Dispose(bool) chain.
	/// </summary>
	internal class NativeBaseObject : DisposableNativeObject, ICBaseInterface
	{
		/// <summary>
		/// Returns the runtime type name, so a CFuncServices instance reports "CFuncServices" even
		/// when called through this base.
		/// </summary>
		public virtual string ClassType() { return GetType().Name; }
		/// <summary>
		/// Explicit disposal uses the try/return/finally shape so base.Dispose(true) runs once; on
		/// the finalizer path base.Dispose(false) sits in a finally block, where on .NET Framework
		/// a thread abort is deferred until the block completes.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
			}
			finally
			{
				base.Dispose(false);
			}
		}

		public unsafe NativeBaseObject(ICS_FunctionalServices* nativeInterface) : base(nativeInterface)
		{
		}
	}

	internal partial class NativeErrorObject : NativeBaseObject, Smapi.ICBaseInterface
	{
		/// <summary>
		/// Each error field is paired with a flag that records whether it was set, so a stored
		/// default such as SN_OK or 0 can be told from a value that was never assigned.
		/// </summary>
		private ScommHResult _error;

		private bool _errorIsSet;

		private string _message;

		/// <summary>
		/// A zero byte is valid here; only _negativeResponseIsSet shows whether a negative response
		/// was recorded.
		/// </summary>
		private byte _negativeResponse;

		private bool _negativeResponseIsSet;

		private Smapi.Errors.ErrorGroup _errorGroup;

		private bool _groupIsSet;

		private Smapi.Errors.ErrorAction _errorAction;

		private bool _actionIsSet;

		/// <summary>
		/// Same dispose shape as NativeBaseObject; it clears no error state, so cleanup stays with
		/// the base chain.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
			}
			finally
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Resets every field to its default and every flag to false: error to SN_OK, message to
		/// null, negative response to 0, group and action to NotDefined.
		/// </summary>
		internal void ClearCreatedError()
		{
			this._error = Smapi.Errors.ScommHResult.SN_OK;
			this._errorIsSet = false;
			this._message = null;
			this._negativeResponse = 0;
			this._negativeResponseIsSet = false;
			this._errorGroup = Smapi.Errors.ErrorGroup.NotDefined;
			this._groupIsSet = false;
			this._errorAction = Smapi.Errors.ErrorAction.NotDefined;
			this._actionIsSet = false;
		}

		/// <summary>
		/// Each setter stores one value and raises its flag; fields that are not set keep whatever
		/// ClearCreatedError or an earlier setter left.
		/// </summary>
		internal void SetErrorInfoError(ScommHResult hr)
		{
			this._error = hr;
			this._errorIsSet = true;
		}

		/// <summary>
		/// The message has no flag; a null value, as left by ClearCreatedError, is the only sign
		/// that none was given.
		/// </summary>
		internal void SetErrorInfoMessage(string message)
		{
			this._message = message;
		}

		internal void SetErrorInfoNegativeResponse(byte negativeResponse)
		{
			this._negativeResponse = negativeResponse;
			this._negativeResponseIsSet = true;
		}

		internal void SetErrorInfoErrorGroup(Smapi.Errors.ErrorGroup errorGroup)
		{
			this._errorGroup = errorGroup;
			this._groupIsSet = true;
		}

		internal void SetErrorInfoErrorAction(Smapi.Errors.ErrorAction errorAction)
		{
			this._errorAction = errorAction;
			this._actionIsSet = true;
		}
	}
}
namespace Smapi.FuncServices
{
	internal partial class CFuncServices : Smapi.NativeErrorObject, Smapi.FuncServices.ICFuncServices
	{
		/// <summary>
		/// Passes the functional-services pointer down to DisposableNativeObject, where a null
		/// pointer marks the object disposed.
		/// </summary>
		public unsafe CFuncServices(ICS_FunctionalServices* funcservices) : base(funcservices)
		{
		}

		/// <summary>
		/// Disposal runs down CFuncServices, NativeErrorObject, NativeBaseObject and
		/// DisposableNativeObject, each calling its base once, and ends in OnDispose or OnFinalize.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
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
namespace Smapi.Hardware
{
	/// <summary>
	/// Plain data holder with a fixed layout version of 3; its values come either from the public
	/// setters or from the internal constructor.
	/// </summary>
	[Obsolete]
	public class CUSBKeyInfo : Smapi.Hardware.ICUSBKeyInfo
	{
		private uint _version;

		private string _serialNo;

		private string _ixranoNo;

		private int _rights;

		private int _keyVersion;

		private int _keyActive;

		private int _batteryStatus;

		private string _dateTime;

		private string _vendorNo;

		public CUSBKeyInfo()
		{
			this._version = 3u;
			this._serialNo = string.Empty;
			this._ixranoNo = string.Empty;
			this._dateTime = string.Empty;
			this._rights = 0;
			this._keyVersion = 0;
			this._keyActive = 0;
			this._batteryStatus = 0;
			this._vendorNo = string.Empty;
		}

		/// <summary>
		/// Stores the arguments as given without checks, so null strings are kept as null, unlike
		/// the public constructor, which uses empty strings.
		/// </summary>
		internal CUSBKeyInfo(string serialNo, string ixranoNo, string dateTime, int rights, int keyVersion, int keyActive, int batteryStatus, string vendorNo)
		{
			this._version = 3u;
			this._serialNo = serialNo;
			this._ixranoNo = ixranoNo;
			this._dateTime = dateTime;
			this._rights = rights;
			this._keyVersion = keyVersion;
			this._keyActive = keyActive;
			this._batteryStatus = batteryStatus;
			this._vendorNo = vendorNo;
		}

		[Obsolete]
		public uint Version
		{
			get
			{
				return this._version;
			}
		}

		public virtual string SerialNo
		{
			get
			{
				return this._serialNo;
			}
			set
			{
				this._serialNo = value;
			}
		}

		public virtual string IxranoNo
		{
			get
			{
				return this._ixranoNo;
			}
			set
			{
				this._ixranoNo = value;
			}
		}

		public virtual int Rights
		{
			get
			{
				return this._rights;
			}
			set
			{
				this._rights = value;
			}
		}

		/// <summary>
		/// The cast does not validate; a Rights value with no matching USBKeyType member passes
		/// through, and its ToString prints the number instead of a name.
		/// </summary>
		public virtual Smapi.Hardware.USBKeyType RightsEnum
		{
			get
			{
				return (Smapi.Hardware.USBKeyType)this._rights;
			}
		}

		public virtual int KeyVersion
		{
			get
			{
				return this._keyVersion;
			}
			set
			{
				this._keyVersion = value;
			}
		}

		public virtual int KeyActive
		{
			get
			{
				return this._keyActive;
			}
			set
			{
				this._keyActive = value;
			}
		}

		public virtual int BatteryStatus
		{
			get
			{
				return this._batteryStatus;
			}
			set
			{
				this._batteryStatus = value;
			}
		}

		public virtual string DateTime
		{
			get
			{
				return this._dateTime;
			}
			set
			{
				this._dateTime = value;
			}
		}

		public virtual string VendorNo
		{
			get
			{
				return this._vendorNo;
			}
			set
			{
				this._vendorNo = value;
			}
		}

		/// <summary>
		/// Builds one tab-aligned "Label: value" line per field joined by CR LF, with Rights shown
		/// as its USBKeyType name.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("Version\t\t: {0}\r\nSerialNo\t: {1}\r\nIxranoNo\t: {2}\r\nRights\t\t: {3}\r\nKeyActive\t: {4}\r\nDateTime\t: {5}\r\nBatteryStatus\t: {6}\r\nVendorSerialNo\t: {7}", new object[]
			{
				this._version,
				this.SerialNo,
				this.IxranoNo,
				((Smapi.Hardware.USBKeyType)this.Rights).ToString(),
				this.KeyActive,
				this.DateTime,
				this.BatteryStatus,
				this.VendorNo
			});
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// Parameter holder with layout version 2; every numeric field starts at 0 except Freq.
	/// </summary>
	[Obsolete]
	public class CKWPCommParams : Smapi.Hardware.ICKWPCommParams
	{
		private uint _version;

		private uint _Mode;

		private byte _T_addr;

		private uint _ConfTout;

		private uint _FF_IndTout;

		private uint _IndTout;

		private uint _TP_period;

		private byte _STmin;

		private byte _blockSize;

		private uint _Freq;

		public CKWPCommParams()
		{
			this._version = 2u;
			this._Mode = 0u;
			this._T_addr = 0;
			this._ConfTout = 0u;
			this._FF_IndTout = 0u;
			this._IndTout = 0u;
			this._TP_period = 0u;
			this._STmin = 0;
			this._blockSize = 0;
			// Freq starts at uint.MaxValue rather than 0, so an unset frequency can be told apart
			// from an explicit zero.
			this._Freq = 4294967295u;
		}

		[Obsolete]
		public uint Version
		{
			get
			{
				return this._version;
			}
		}

		public virtual uint Mode
		{
			get
			{
				return this._Mode;
			}
			set
			{
				this._Mode = value;
			}
		}

		public virtual byte T_addr
		{
			get
			{
				return this._T_addr;
			}
			set
			{
				this._T_addr = value;
			}
		}

		public virtual uint ConfTout
		{
			get
			{
				return this._ConfTout;
			}
			set
			{
				this._ConfTout = value;
			}
		}

		public virtual uint FF_IndTout
		{
			get
			{
				return this._FF_IndTout;
			}
			set
			{
				this._FF_IndTout = value;
			}
		}

		public virtual uint IndTout
		{
			get
			{
				return this._IndTout;
			}
			set
			{
				this._IndTout = value;
			}
		}

		public virtual uint TP_period
		{
			get
			{
				return this._TP_period;
			}
			set
			{
				this._TP_period = value;
			}
		}

		public virtual byte STmin
		{
			get
			{
				return this._STmin;
			}
			set
			{
				this._STmin = value;
			}
		}

		public virtual byte BlockSize
		{
			get
			{
				return this._blockSize;
			}
			set
			{
				this._blockSize = value;
			}
		}

		public virtual uint Freq
		{
			get
			{
				return this._Freq;
			}
			set
			{
				this._Freq = value;
			}
		}

		/// <summary>
		/// Each value is right-aligned to width 6, so Mode 1 prints as "     1"; longer values such
		/// as the default Freq 4294967295 are not truncated, only padded less; T_addr prints as two
		/// hex digits, so 5 becomes 0x05.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("Version\t\t: {0,6}", this._version);
			stringBuilder.AppendFormat("\r\nMode\t\t: {0,6}", this.Mode);
			stringBuilder.AppendFormat("\r\nT_addr\t\t:   0x{0:X2}", this.T_addr);
			stringBuilder.AppendFormat("\r\nConfTout\t: {0,6} ms", this.ConfTout);
			stringBuilder.AppendFormat("\r\nFF_IndTout\t: {0,6} ms", this.FF_IndTout);
			stringBuilder.AppendFormat("\r\nIndTout\t\t: {0,6} ms", this.IndTout);
			stringBuilder.AppendFormat("\r\nTP_period\t: {0,6} ms", this.TP_period);
			stringBuilder.AppendFormat("\r\nSTmin\t\t: {0,6} ms", this.STmin);
			stringBuilder.AppendFormat("\r\nBlockSize\t: {0,6}", this.BlockSize);
			stringBuilder.AppendFormat("\r\nFrequency\t: {0,6} bits/s", this.Freq);
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// Holds channel and driver details with layout version 3; four values have no setter and can
	/// be set only through the internal constructor.
	/// </summary>
	[Obsolete]
	public class CVCIInfo : Smapi.Hardware.ICVCIInfo
	{
		private uint _version;

		private short _channel;

		private string _name;

		private string _serialNo;

		private string _firmwareRevision;

		private string _hardwareRevision;

		private string _id;

		private string _apiProductVersion;

		private string _apiDllVersion;

		private string _driverProductVersion;

		private string _driverDllVersion;

		private string _manufacturerName;

		private string _deviceDescription;

		private string _secondDriverProductVersion;

		private string _secondDriverDllVersion;

		private string _secondDriverDllType;

		private string _devicePhysicalPosition;

		private string _configuredName;

		/// <summary>
		/// Connection, channel quality and round-trip time are read-only from outside; the public
		/// constructor leaves them as Virtual, 0 and 0.
		/// </summary>
		private Smapi.Hardware.ICVCIInfo.ConnectionType _connection;

		private uint _channelQuality;

		private uint _roundTripTime;

		public CVCIInfo()
		{
			this._version = 3u;
			this._channel = 0;
			this._name = string.Empty;
			this._serialNo = string.Empty;
			this._firmwareRevision = string.Empty;
			this._hardwareRevision = string.Empty;
			this._id = string.Empty;
			this._apiProductVersion = string.Empty;
			this._apiDllVersion = string.Empty;
			this._driverProductVersion = string.Empty;
			this._driverDllVersion = string.Empty;
			this._manufacturerName = string.Empty;
			this._deviceDescription = string.Empty;
			this._secondDriverProductVersion = string.Empty;
			this._secondDriverDllVersion = string.Empty;
			this._secondDriverDllType = string.Empty;
			this._devicePhysicalPosition = string.Empty;
			this._configuredName = string.Empty;
			this._connection = Smapi.Hardware.ICVCIInfo.ConnectionType.Virtual;
			this._channelQuality = 0u;
			this._roundTripTime = 0u;
		}

		/// <summary>
		/// Stores all twenty arguments unchecked; this is the only way to fill ConfiguredName,
		/// Connection, ChannelQuality and RoundTripTime.
		/// </summary>
		internal CVCIInfo(short channel, string name, string serialNo, string firmwareRevision, string hardwareRevision, string id, string apiProductVersion, string apiDllVersion, string driverProductVersion, string driverDllVersion, string manufacturerName, string deviceDescription, string secondDriverProductVersion, string secondDriverDllVersion, string secondDriverDllType, string devicePhysicalPosition, string configuredName, Smapi.Hardware.ICVCIInfo.ConnectionType connection, uint channelQuality, uint roundTripTime)
		{
			this._version = 3u;
			this._channel = channel;
			this._name = name;
			this._serialNo = serialNo;
			this._firmwareRevision = firmwareRevision;
			this._hardwareRevision = hardwareRevision;
			this._id = id;
			this._apiProductVersion = apiProductVersion;
			this._apiDllVersion = apiDllVersion;
			this._driverProductVersion = driverProductVersion;
			this._driverDllVersion = driverDllVersion;
			this._manufacturerName = manufacturerName;
			this._deviceDescription = deviceDescription;
			this._secondDriverProductVersion = secondDriverProductVersion;
			this._secondDriverDllVersion = secondDriverDllVersion;
			this._secondDriverDllType = secondDriverDllType;
			this._devicePhysicalPosition = devicePhysicalPosition;
			this._configuredName = configuredName;
			this._connection = connection;
			this._channelQuality = channelQuality;
			this._roundTripTime = roundTripTime;
		}

		[Obsolete]
		public uint Version
		{
			get
			{
				return this._version;
			}
		}

		public virtual short Channel
		{
			get
			{
				return this._channel;
			}
			set
			{
				this._channel = value;
			}
		}

		public virtual string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public virtual string SerialNo
		{
			get
			{
				return this._serialNo;
			}
			set
			{
				this._serialNo = value;
			}
		}

		public virtual string FirmwareRevision
		{
			get
			{
				return this._firmwareRevision;
			}
			set
			{
				this._firmwareRevision = value;
			}
		}

		public virtual string HardwareRevision
		{
			get
			{
				return this._hardwareRevision;
			}
			set
			{
				this._hardwareRevision = value;
			}
		}

		public virtual string Id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		public virtual string ApiProductVersion
		{
			get
			{
				return this._apiProductVersion;
			}
			set
			{
				this._apiProductVersion = value;
			}
		}

		public virtual string ApiDllVersion
		{
			get
			{
				return this._apiDllVersion;
			}
			set
			{
				this._apiDllVersion = value;
			}
		}

		public virtual string DriverProductVersion
		{
			get
			{
				return this._driverProductVersion;
			}
			set
			{
				this._driverProductVersion = value;
			}
		}

		public virtual string DriverDllVersion
		{
			get
			{
				return this._driverDllVersion;
			}
			set
			{
				this._driverDllVersion = value;
			}
		}

		public virtual string ManufacturerName
		{
			get
			{
				return this._manufacturerName;
			}
			set
			{
				this._manufacturerName = value;
			}
		}

		public virtual string DeviceDescription
		{
			get
			{
				return this._deviceDescription;
			}
			set
			{
				this._deviceDescription = value;
			}
		}

		public virtual string SecondDriverProductVersion
		{
			get
			{
				return this._secondDriverProductVersion;
			}
			set
			{
				this._secondDriverProductVersion = value;
			}
		}

		public virtual string SecondDriverDllVersion
		{
			get
			{
				return this._secondDriverDllVersion;
			}
			set
			{
				this._secondDriverDllVersion = value;
			}
		}

		public virtual string SecondDriverDllType
		{
			get
			{
				return this._secondDriverDllType;
			}
			set
			{
				this._secondDriverDllType = value;
			}
		}

		public virtual string DevicePhysicalPosition
		{
			get
			{
				return this._devicePhysicalPosition;
			}
			set
			{
				this._devicePhysicalPosition = value;
			}
		}

		/// <summary>
		/// Getter only, so a value set by the internal constructor cannot be changed through this
		/// object.
		/// </summary>
		public virtual string ConfiguredName
		{
			get
			{
				return this._configuredName;
			}
		}

		public virtual Smapi.Hardware.ICVCIInfo.ConnectionType Connection
		{
			get
			{
				return this._connection;
			}
		}

		public virtual uint ChannelQuality
		{
			get
			{
				return this._channelQuality;
			}
		}

		public virtual uint RoundTripTime
		{
			get
			{
				return this._roundTripTime;
			}
		}

		/// <summary>
		/// Prints the values in a different order from the fields, with labels padded to one
		/// column; ChannelQuality gets a "%" suffix and RoundTripTime "ms".
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("Channel                    : {0}", this.Channel);
			stringBuilder.AppendFormat("\r\nConfiguredName             : {0}", this.ConfiguredName);
			stringBuilder.AppendFormat("\r\nConnection                 : {0}", ((Smapi.Hardware.ICVCIInfo.ConnectionType)this.Connection).ToString());
			stringBuilder.AppendFormat("\r\nManufacturerName           : {0}", this.ManufacturerName);
			stringBuilder.AppendFormat("\r\nName                       : {0}", this.Name);
			stringBuilder.AppendFormat("\r\nDeviceDescription          : {0}", this.DeviceDescription);
			stringBuilder.AppendFormat("\r\nSerialNo                   : {0}", this.SerialNo);
			stringBuilder.AppendFormat("\r\nFirmwareRevision           : {0}", this.FirmwareRevision);
			stringBuilder.AppendFormat("\r\nHardwareRevision           : {0}", this.HardwareRevision);
			stringBuilder.AppendFormat("\r\nId (EAN-number)            : {0}", this.Id);
			stringBuilder.AppendFormat("\r\nApiProductVersion          : {0}", this.ApiProductVersion);
			stringBuilder.AppendFormat("\r\nApiDllVersion              : {0}", this.ApiDllVersion);
			stringBuilder.AppendFormat("\r\nSecondDriverProductVersion : {0}", this.SecondDriverProductVersion);
			stringBuilder.AppendFormat("\r\nSecondDriverDllVersion     : {0}", this.SecondDriverDllVersion);
			stringBuilder.AppendFormat("\r\nSecondDriverDllType        : {0}", this.SecondDriverDllType);
			// DriverProductVersion and DriverDllVersion are printed under Kernel labels, not under
			// their property names.
			stringBuilder.AppendFormat("\r\nKernelDriverProductVersion : {0}", this.DriverProductVersion);
			stringBuilder.AppendFormat("\r\nKernelDriverDllVersion     : {0}", this.DriverDllVersion);
			stringBuilder.AppendFormat("\r\nDevicePhysicalPosition     : {0}", this.DevicePhysicalPosition);
			// Adds only a line break, which together with the next line's leading CR LF leaves one
			// blank line before the quality values.
			stringBuilder.AppendFormat("\r\n", new object[0]);
			stringBuilder.AppendFormat("\r\nChannelQuality             : {0}%", this.ChannelQuality);
			stringBuilder.AppendFormat("\r\nRoundTripTime              : {0}ms", this.RoundTripTime);
			return stringBuilder.ToString();
		}
	}
}
namespace Smapi
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using Smapi.Errors;
	using Smapi.Utils;

	internal partial class DisposableHardwareObject : IDisposable
	{
		/// <summary>
		/// Hardware counterpart of the functional-services pointer; null at construction marks the
		/// object disposed.
		/// </summary>
		protected unsafe ICS_Hardware* _nativeInterface;

		/// <summary>
		/// Same role as in DisposableNativeObject: chooses the disposed-object path in
		/// AssertNotDisposed and HandleException.
		/// </summary>
		protected bool _disposed;

		/// <summary>
		/// Explicit path: traces, calls this class's Release, then suppresses finalization.
		/// </summary>
		private void OnDispose()
		{
			SmapiTracer.TraceOut(TraceLevel.Verbose, GetType().Name + "::Dispose.");
			this.Release();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Reached only from the destructor through Dispose(false).
		/// </summary>
		private void OnFinalize()
		{
			SmapiTracer.TraceOut(TraceLevel.Verbose, GetType().Name + "::Finalize.");
			this.Release();
		}

		/// <summary>
		/// Calls Release without suppressing finalization, so the finalizer may still reach Release
		/// later.
		/// </summary>
		public virtual void SetDisposed()
		{
			SmapiTracer.TraceOut(TraceLevel.Verbose, GetType().Name + "::SetDisposed.");
			this.Release();
		}

		/// <summary>
		/// Returns the hardware pointer unchecked, possibly null.
		/// </summary>
		public virtual unsafe ICS_Hardware* GetPointer()
		{
			return this._nativeInterface;
		}

		/// <summary>
		/// Throws only in exception mode; otherwise it traces and lets the caller go on.
		/// </summary>
		protected virtual void AssertNotDisposed(Exception e)
		{
			if (this._disposed)
			{
				string name = GetType().Name;
				string format = "Using disposed {0} object.";
				SmapiTracer.TraceOut(TraceLevel.Error, format, name);
				if (Configuration.UsingExceptions)
				{
					throw new ObjectDisposedException("Inner object is null (disposed) in " + name + " object.", e);
				}
			}
		}

		/// <summary>
		/// Same type-name match on SEHException as the functional-services base; the
		/// FileNotFoundException carries no inner exception.
		/// </summary>
		protected virtual void AssertScommExisting(Exception e)
		{
			string message = string.Empty;
			string typeName = e.GetType().Name;
			if (0 == string.Compare(typeName, "SEHException"))
			{
				message = "Unrecognized exception: SCOMM_APP.dll is probably missing!";
				SmapiTracer.TraceOut(TraceLevel.Error, message);
				if (Configuration.UsingExceptions)
				{
					throw new FileNotFoundException("SCOMM_APP.dll is missing.");
				}
			}
		}

		/// <summary>
		/// Records the immediate caller's method name on the exception, as in the
		/// functional-services base.
		/// </summary>
		protected virtual void ResetSourceMethod(Smapi.Errors.HResultException e)
		{
			StackFrame stackFrame = new StackFrame(1, false);
			MethodBase method = stackFrame.GetMethod();
			e.SourceMethod = method.Name;
		}

		/// <summary>
		/// Same order as the functional-services base: NoException first, then exception mode with
		/// its disposed check, then EN_FAIL after tracing.
		/// </summary>
		protected virtual ScommHResult HandleException(Exception e)
		{
			string name;
			NoException noException = e as NoException;
			if (noException != null)
			{
				return noException.HResult;
			}
			name = GetType().Name;
			if (Configuration.UsingExceptions)
			{
				if (this._disposed)
				{
					string format = "Using disposed {0} object.";
					SmapiTracer.TraceOut(TraceLevel.Error, format, name);
					throw new ObjectDisposedException("Inner object is null (disposed) in " + name + " object.", e);
				}
				string message = e.Message;
				SmapiTracer.TraceOut(TraceLevel.Error, message);
				throw new Smapi.Errors.HResultException(e);
			}
			if (this._disposed)
			{
				SmapiTracer.TraceOut(TraceLevel.Error, "Using disposed {0} object.", name);
			}
			else
			{
				string message2 = e.Message;
				SmapiTracer.TraceOut(TraceLevel.Error, message2);
			}
			return Smapi.Errors.ScommHResult.EN_FAIL;
		}

		/// <summary>
		/// Chooses OnDispose for explicit disposal and OnFinalize otherwise; overrides must call
		/// this once.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				this.OnDispose();
				return;
			}
			this.OnFinalize();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~DisposableHardwareObject()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// A null hardware pointer leaves the object disposed from the start.
		/// </summary>
		public unsafe DisposableHardwareObject(ICS_Hardware* nativeInterface)
		{
			this._nativeInterface = nativeInterface;
			_disposed = (nativeInterface == null);
		}
	}

	/// <summary>
	/// Hardware-side counterpart of NativeBaseObject, adding ClassType and keeping the single base
	/// call per disposal path.
	/// </summary>
	internal class NativeHardwareObject : DisposableHardwareObject, ICBaseInterface
	{
		public virtual string ClassType() { return GetType().Name; }
		/// <summary>
		/// Explicit disposal runs base.Dispose(true) from the finally; the finalizer path runs
		/// base.Dispose(false) inside a finally block.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				try
				{
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
			}
			finally
			{
				base.Dispose(false);
			}
		}

		public unsafe NativeHardwareObject(ICS_Hardware* nativeInterface) : base(nativeInterface)
		{
		}
	}
}
