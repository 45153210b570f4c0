using System;
using Ixrano.Sdp.BriraRen.Managed;

namespace Ixrano.Sdp.BriraRen.Managed
{
	/// <summary>
	/// Represents a managed implementation of a type factory for the BriraRen framework
	/// </summary>
	public class ManagedFactory : IBriraRenFactory
	{
		// utility variables for child classes
		unsafe public static ss.IBSBriraRen* native;

		/// <summary>
		/// FactoryManager creates the factory; it takes the component's global service instance.
		/// </summary>
		unsafe public ManagedFactory()
		{
			native = ss.IBSBriraRen.GetInstance();
		}
		
		/// <summary>
		/// creates a wrapper of type 'IBSBriraRen' from a native type
		/// </summary>
		/// <param name="m">Native type pointer</param>
		/// <returns>marshalled value</returns>
		unsafe public IBSBriraRen Marshal(ss.IBSBriraRen* m)
		{
			// Maps a null pointer to a null reference here, because BSBriraRen.Marshal wraps null
			// without checking.
			if (m == null) return null;
			return BSBriraRen.Marshal(m);
		}
		
		
		/// <summary>
		/// Marshal's the pointer to 'ToType' to a managed object instance
		/// </summary>
		/// <param name="from">The value to marshal</param>
		/// <returns>A reference to the object representing the data in the pointer passed in</returns>
		unsafe public virtual ToType Marshal<ToType>(IntPtr from)
		{
			Type object_type = typeof(ToType);
			ToType return_object;
			
			// Only IBSBriraRen is supported; every other requested type throws.
			if (typeof(IBSBriraRen) == object_type)
			{
				try
				{
					// The double cast through object is needed because a generic ToType cannot be
					// cast directly from IBSBriraRen.
					return_object = (ToType)(object)this.Marshal((ss.IBSBriraRen*)from.ToPointer());
				}
				catch (AccessViolationException)
				{
					// Rethrows a native access violation as a general exception with a readable
					// message.
					throw new Exception("BriraRenFactory failed to convert void pointer to ss::IBSBriraRen pointer");
				}
			}
			else
			{
				throw new Exception("BriraRenFactory can't create type: " + object_type.ToString());
			}
			// Reached only on the IBSBriraRen branch, since the other branch always throws.
			return return_object;
		}

		// ------------------------------------------------------------------
		// To access the global instance of the class.
		// ------------------------------------------------------------------
		public virtual IBSBriraRen GetIBSBriraRen() { return IBSBriraRen; }
		

		// ------------------------------------------------------------------
		// To access the global instance of the service
		// ------------------------------------------------------------------		
		public virtual IBSBriraRen IBSBriraRen
		{
			get
			{				
				unsafe
				{
					// Each read builds a new wrapper around the same static pointer, so two reads
					// never return the same reference.
					if (native != null) return BSBriraRen.Marshal(native);
					else return null;
				}
			}
		}

	}
}
