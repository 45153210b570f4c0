/*
 * Thin lock over Monitor on this object; each @lock needs a matching unlock on the same thread.
 */
namespace Smapi {
	using System;
	using System.Threading;
internal class CriticalLock: IDisposable {
	
	public CriticalLock()
	{}
	public void @lock()
	{
		 Monitor.Enter(this);
	}
	
	public void unlock()
	{
		Monitor.Exit(this);
	}
	
	protected virtual void Dispose(bool disposing)
	{
	}
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
}
