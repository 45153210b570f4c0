/*
 * Wraps a raw native ECU pointer whose address is its identity, so two wrappers of one pointer
 * compare equal.
 */
namespace Smapi {
	using System;

internal partial class ManagedEcu : IDisposable {

	private unsafe ICS_DefaultECU *_ecuPointer;
	private ReleasedEcuDelegate _releasedEcuDelegate;
	private bool _disposed;

	public unsafe ICS_DefaultECU *Pointer
	{
	    get { return _ecuPointer; }
	}

	unsafe public bool op_Equality(ICS_DefaultECU *ecu)
	{
		return _ecuPointer == ecu;
	}
	
	unsafe public bool op_Equality(ManagedEcu ecu)
	{
		return _ecuPointer == ecu._ecuPointer;
	}
	
	protected virtual void Dispose(bool disposing)
	{
		// Dispose(false) does nothing; only the disposing path calls Release.
		if (disposing)
		{
			this.Release();
			GC.SuppressFinalize(this);
		}
	}
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}
