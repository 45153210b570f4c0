/*
 * Base for the managed wrappers that views bind to: it raises property change notifications for
 * data binding, holds a native receiver pointer that derived wrappers cast to their own native
 * model, and gives an empty Dispose(bool) hook behind the usual dispose pattern.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ufw;

namespace Ixrano.Sdp.UserFramework.User
{
	public abstract class ModelWrapper : IModelWrapper, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Backing delegate of PropertyChanged; the add and remove accessors combine into it and
		/// remove from it under a lock on the instance.
		/// </summary>
		private PropertyChangedEventHandler PropertyChangedDelegate;

		protected unsafe IReceiver* _receiver;

		public unsafe ModelWrapper()
		{
			this._receiver = null;
		}

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.PropertyChangedDelegate = (PropertyChangedEventHandler)Delegate.Combine(this.PropertyChangedDelegate, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.PropertyChangedDelegate = (PropertyChangedEventHandler)Delegate.Remove(this.PropertyChangedDelegate, value);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			// The delegate is copied first, so a handler removed on another thread between the
			// null check and the call cannot leave it null.
			PropertyChangedEventHandler handler = this.PropertyChangedDelegate;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}

		protected void NotifyPropertyChanged(string info)
		{
			this.raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		public virtual void ViewClosing()
		{
		}

		public unsafe IReceiver* Receiver
		{
			get
			{
				return this._receiver;
			}
			set
			{
				this._receiver = value;
			}
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
