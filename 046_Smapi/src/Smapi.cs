/*
 * Wraps native interface pointers in disposable managed handles, each holding the raw pointer and
 * a _disposed flag. Dispose() runs the bool overload with true and suppresses finalization, while
 * the finalizer runs it with false. The device and entry classes override Dispose(bool) to run
 * their own private _DisposedObject step first, then chain to the base in a finally, so the base
 * step runs even if their own step throws. EcuDevice and UfcDevice keep a dictionary of callbacks
 * that Release invokes and clears under a lock on the instance before zeroing the pointer. The
 * ToString overrides build diagnostic text from properties.
 */
namespace Smapi
{
	partial class NativeEcuHandle : System.IDisposable
	{
		/// <summary>
		/// Raw pointer to the native object; EcuDevice.Release sets it to zero.
		/// </summary>
		unsafe public sops.INativeEcu* _nativeInterface;
		public bool _disposed;
		unsafe public NativeEcuHandle(sops.INativeEcu* nativeInterface)
		{
			_nativeInterface = nativeInterface;
			// A null pointer marks the handle disposed from the start, so a wrapper built around
			// nothing counts as already released.
			this._disposed = (nativeInterface == (sops.INativeEcu*)0);
		}
		/// <summary>
		/// Runs only if Dispose() was not called, because Dispose() suppresses finalization; it
		/// takes the false branch of Dispose(bool).
		/// </summary>
		~NativeEcuHandle()
		{
			this.Dispose(false);
		}
		/// <summary>
		/// Virtual so derived wrappers can run their own step and then chain here; true selects
		/// DisposeTraced and false selects FinalizeTraced. The MarshalAs U1 attribute marks the
		/// bool as a one-byte value.
		/// </summary>
		unsafe protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				DisposeTraced();
			}
			else
			{
				FinalizeTraced();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			// Suppressing finalization after the explicit dispose stops the finalizer from later
			// running the false branch for the same object.
			System.GC.SuppressFinalize(this);
		}
	}
	partial class NativeFpHandle : System.IDisposable
	{
		/// <summary>
		/// Same pattern as NativeEcuHandle, applied to the nested sops.INativeEcu.INativeFp
		/// pointer.
		/// </summary>
		unsafe public sops.INativeEcu.INativeFp* _nativeInterface;
		public bool _disposed;
		unsafe public NativeFpHandle(sops.INativeEcu.INativeFp* nativeInterface)
		{
			_nativeInterface = nativeInterface;
			this._disposed = (nativeInterface == (sops.INativeEcu.INativeFp*)0);
		}
		~NativeFpHandle()
		{
			this.Dispose(false);
		}
		unsafe protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				DisposeTraced();
			}
			else
			{
				FinalizeTraced();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
namespace Smapi.Sops
{
	using Smapi;
	using Smapi.Utils;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Text;
	partial class EcuDevice
	:
	NativeEcuHandle, IEcu
	{
		/// <summary>
		/// Callback type stored per key and run by Release.
		/// </summary>
		delegate
		void DisposedObjectDelegate();
		/// <summary>
		/// Callbacks keyed by string; Release invokes each non-null entry and then empties the
		/// dictionary.
		/// </summary>
		Dictionary<string, DisposedObjectDelegate> _fpDelegates;
		unsafe public EcuDevice(sops.INativeEcu* ecu)
		:
		base(ecu)
		{
			// If the dictionary allocation throws, the flag stays false and the finally disposes
			// the base handle before the exception leaves the constructor.
			bool constructed = false;
			try
			{
				this._fpDelegates = 
				new Dictionary<string, DisposedObjectDelegate>();
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}
		void OnFpDisposedEvent()
		{
		}
		void _DisposedObject()
		{
		}
		/// <summary>
		/// Holds the instance lock for the whole release, so concurrent callers run one at a time.
		/// Callbacks and the Info trace run only if the handle is not yet disposed. Any exception
		/// is logged as a Warning and not rethrown, and an exception from a callback skips the
		/// remaining callbacks and the Clear. The finally always marks the handle disposed, zeroes
		/// the pointer and releases the lock, so a second call only repeats those steps.
		/// </summary>
		unsafe protected override void Release()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (!_disposed)
				{
					foreach (KeyValuePair<string, DisposedObjectDelegate> keyValue in _fpDelegates)
					{
						if (keyValue.Value != null)
						{
							keyValue.Value();
						}
					}
					this._fpDelegates.Clear();
					string msg = this.GetType().Name + "::Release.";
					SmapiTracer.TraceOut(TraceLevel.Info, msg);
				}
			}
			catch (System.Exception ex)
			{
				string msg = this.GetType().Name + "::Release: {0}.";
				SmapiTracer.TraceOut(TraceLevel.Warning, msg, ex.Message);
			}
			finally
			{
				_disposed = true;
				this._nativeInterface = (sops.INativeEcu*)0;
				System.Threading.Monitor.Exit(this);
			}
		}
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// Address is printed in uppercase hex with at least two digits after 0x; for example,
			// 10 gives 0x0A.
			builder.AppendFormat("ECU: 0x{0:X2} {1} \r\n", this.Address, this.EcuName);
			builder.AppendFormat("   ECU family: {0}\r\n", this.EcuFamily);
			builder.AppendFormat("   CplNo: {0}\r\n", this.CplNo);
			builder.AppendFormat("   Config checksum: {0:D}", this.ConfigChecksum);
			return builder.ToString();
		}
		/// <summary>
		/// Runs this class's private _DisposedObject step first, then chains to the base in a
		/// finally so the handle's dispose or finalize path runs even if that step throws. The
		/// finalizer branch has no step of its own here.
		/// </summary>
		protected override void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				try
				{
					this._DisposedObject();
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
		public partial class EcuFp : NativeFpHandle, IEcu.IEcuParameter
		{
			/// <summary>
			/// Wraps one native parameter pointer; a null pointer yields an already-disposed
			/// wrapper through the base constructor.
			/// </summary>
			unsafe public EcuFp(sops.INativeEcu.INativeFp* fp)
			:
			base(fp)
			{ }
			void OnEcuDisposedEvent()
			{
			}
			void _DisposedObject()
			{
			}
			public virtual IEcu.IEcuParameter.StatusEnum StatusAsEnum
			{
				get
				{
					// A plain cast: a Status value outside the enum's defined members passes
					// through unchanged rather than being rejected.
					return (IEcu.IEcuParameter.StatusEnum)this.Status;
				}
			}
			public override string ToString()
			{
				StringBuilder builder = new StringBuilder();
				builder.AppendFormat("FP {0}: {1}\r\n", this.Name, this.Value);
				builder.AppendFormat("   Status: {0:D}\r\n", this.Status);
				builder.AppendFormat("   Type: {0:D}\r\n", this.Type);
				builder.AppendFormat("   Description: {0}\r\n", this.Description);
				builder.AppendFormat("   Unit: {0}\r\n", this.Unit);
				builder.AppendFormat("   Resolution: {0}\r\n", this.Resolution);
				builder.AppendFormat("   DefaultValue: {0}\r\n", this.DefaultValue);
				builder.AppendFormat("   FingerPrint: {0}", this.FingerPrint);
				return builder.ToString();
			}
			/// <summary>
			/// Same chaining as EcuDevice.Dispose(bool): own step first, then the base in a
			/// finally.
			/// </summary>
			protected override void Dispose(
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
				bool disposing)
			{
				if (disposing)
				{
					try
					{
						_DisposedObject();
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
}
namespace Smapi
{
	partial class NativeUfcHandle : System.IDisposable
	{
		/// <summary>
		/// Same handle pattern as NativeEcuHandle, applied to the sops.INativeUfc pointer.
		/// </summary>
		unsafe public sops.INativeUfc* _nativeInterface;
		public bool _disposed;
		unsafe public NativeUfcHandle(sops.INativeUfc* nativeInterface)
		{
			_nativeInterface = nativeInterface;
			this._disposed = (nativeInterface == (sops.INativeUfc*)0);
		}
		~NativeUfcHandle()
		{
			this.Dispose(false);
		}
		unsafe protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				DisposeTraced();
			}
			else
			{
				FinalizeTraced();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
	partial class NativeResourceBase : System.IDisposable
	{
		/// <summary>
		/// Handle for the nested sops.INativeUfc.INativeUc pointer. Its explicit path calls
		/// Dispose2 and its finalizer path calls TraceFinalize, not the traced pair used by
		/// NativeEcuHandle.
		/// </summary>
		unsafe public sops.INativeUfc.INativeUc* _nativeInterface;
		public bool _disposed;
		unsafe public NativeResourceBase(sops.INativeUfc.INativeUc* nativeInterface)
		{
			_nativeInterface = nativeInterface;
			this._disposed = (nativeInterface == (sops.INativeUfc.INativeUc*)0);
		}
		~NativeResourceBase()
		{
			this.Dispose(false);
		}
		unsafe protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				Dispose2();
			}
			else
			{
				TraceFinalize();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
namespace Smapi.Sops
{
	using Smapi;
	using Smapi.Utils;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Text;
	partial class UfcDevice
	:
	NativeUfcHandle, IUnitFunctionConfig
	{
		delegate
		void DisposedObjectDelegate();
		/// <summary>
		/// Callbacks keyed by ushort; Release runs and clears them as EcuDevice does.
		/// </summary>
		Dictionary<ushort, DisposedObjectDelegate> _ucDelegates;
		unsafe public UfcDevice(sops.INativeUfc* ufc)
		:
		base(ufc)
		{
			bool constructed = false;
			try
			{
				this._ucDelegates = 
				new Dictionary<ushort, DisposedObjectDelegate>();
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}
		void OnUcDisposedEvent()
		{
		}
		void _DisposedObject()
		{
		}
		/// <summary>
		/// Same sequence as EcuDevice.Release: lock, run and clear the callbacks if not disposed,
		/// and log failures as warnings. It then always marks the handle disposed, zeroes the
		/// pointer and unlocks.
		/// </summary>
		unsafe protected override void Release()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (!_disposed)
				{
					foreach (KeyValuePair<ushort, DisposedObjectDelegate> keyValue in _ucDelegates)
					{
						if (keyValue.Value != null)
						{
							keyValue.Value();
						}
					}
					this._ucDelegates.Clear();
					string msg = this.GetType().Name + "::Release.";
					SmapiTracer.TraceOut(TraceLevel.Info, msg);
				}
			}
			catch (System.Exception ex)
			{
				string msg = this.GetType().Name + "::Release: {0}.";
				SmapiTracer.TraceOut(TraceLevel.Warning, msg, ex.Message);
			}
			finally
			{
				_disposed = true;
				this._nativeInterface = (sops.INativeUfc*)0;
				System.Threading.Monitor.Exit(this);
			}
		}
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			
			// Prints only the Name property after the UFC prefix.
			builder.AppendFormat("UFC {0:D}", this.Name);
			return builder.ToString();
		}
		protected override void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				try
				{
					this._DisposedObject();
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
		public partial class UcEntry : NativeResourceBase, IUnitFunctionConfig.IUnitConfig
		{
			unsafe public UcEntry(sops.INativeUfc.INativeUc* uc)
			:
			base(uc)
			{ }
			void OnFpcDisposedEvent()
			{
			}
			void _DisposedObject()
			{
			}
			public override string ToString()
			{
				StringBuilder builder = new StringBuilder();
				builder.AppendFormat("UC: {0:D}\r\n", this.Name);
				builder.Append("   SCNs:");
				// GetScns fills the array through an out parameter. If it leaves the array null,
				// only the 'SCNs:' heading is printed; otherwise each number follows after a
				// space, for example ' 1 2 3'.
				ushort[] scns = null;
				this.GetScns(out scns);
				if (scns != null)
				{
					foreach (ushort scn in scns)
					{
						builder.AppendFormat(" {0:D}", scn);
					}
				}
				return builder.ToString();
			}
			protected override void Dispose(
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
				bool disposing)
			{
				if (disposing)
				{
					try
					{
						_DisposedObject();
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
}
namespace Smapi
{
	partial class NativeFpcHandle : System.IDisposable
	{
		/// <summary>
		/// Handle for the sops.INativeFpc pointer; explicit dispose calls Dispose3 and finalization
		/// calls TraceFinalize.
		/// </summary>
		unsafe public sops.INativeFpc* _nativeInterface;
		public bool _disposed;
		unsafe public NativeFpcHandle(sops.INativeFpc* nativeInterface)
		{
			_nativeInterface = nativeInterface;
			this._disposed = (nativeInterface == (sops.INativeFpc*)0);
		}
		~NativeFpcHandle()
		{
			this.Dispose(false);
		}
		unsafe protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				Dispose3();
			}
			else
			{
				TraceFinalize();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
namespace Smapi.Sops
{
	using Smapi;
	using Smapi.Utils;
	using System;
	using System.Diagnostics;
	using System.Text;
	partial class FpcValue
	:
	NativeFpcHandle, IFixedParameter
	{
		unsafe public FpcValue(sops.INativeFpc* fpc)
		:
		base(fpc)
		{ }
		void OnEcuDisposedEvent()
		{
		}
		void _DisposedObject()
		{
		}
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// {0,4} right-aligns Name in a field at least four characters wide.
			builder.AppendFormat("Fpc {0,4}: {1}", this.Name, this.Value);
			return builder.ToString();
		}
		protected override void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				try
				{
					_DisposedObject();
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
	partial class FpcValueEx
	:
	FpcValue, IFixedParameterEx
	{
		/// <summary>
		/// Second native pointer held only by the extended class; it is cleared on dispose, on
		/// finalize and in SetDisposed.
		/// </summary>
		unsafe
		protected sops.INativeFpcEx* _nativeFpcEx;
		/// <summary>
		/// Private to FpcValueEx, so it runs in addition to FpcValue's own private _DisposedObject,
		/// which FpcValue.Dispose calls when this class chains to it.
		/// </summary>
		void _DisposedObject()
		{
			unsafe
			{
				this._nativeFpcEx = (sops.INativeFpcEx*)0;
			}
		}
		void _FinalizedObject()
		{
			unsafe
			{
				this._nativeFpcEx = (sops.INativeFpcEx*)0;
			}
		}
		/// <summary>
		/// Clears the extended pointer before calling Release, so it is already zero while Release
		/// runs.
		/// </summary>
		unsafe public override void SetDisposed()
		{
			String msg = this.GetType().Name + "::SetDisposed.";
			SmapiTracer.TraceOut(TraceLevel.Verbose, msg);
			this._nativeFpcEx = (sops.INativeFpcEx*)0;
			Release();
		}
		public override string ToString()
		{
			String fpcOrRpcValue;

			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("Fpc {0,4}: {1}", this.Name, this.Value);
			// Four cases from the two flags: both set means the RPC value overrides the FPC one,
			// one set names that source, and neither set prints 'No value!!'.
			if (this.HasFpcValue &&  this.HasRpcValue)
				fpcOrRpcValue = "FPC overridden by RPC";
			else if (this.HasFpcValue && !this.HasRpcValue)
				fpcOrRpcValue = "FPC only";
			else if (!this.HasFpcValue && this.HasRpcValue)
				fpcOrRpcValue = "RPC only";
			else
				fpcOrRpcValue = "No value!!";

			builder.AppendFormat("\t{0}", fpcOrRpcValue);

			return builder.ToString();
		}
		/// <summary>
		/// Unlike the other wrappers, the finalizer branch here also runs a step of its own. It
		/// clears _nativeFpcEx before chaining to FpcValue.Dispose(false) and on to
		/// NativeFpcHandle.
		/// </summary>
		protected override void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			bool disposing)
		{
			if (disposing)
			{
				try
				{
					_DisposedObject();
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
					_FinalizedObject();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
