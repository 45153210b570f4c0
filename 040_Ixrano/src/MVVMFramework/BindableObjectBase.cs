using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Ixrano.Sdp.MVVMFramework
{
    /// <summary>
    /// Base of bindable objects: raises PropertyChanged when a value set through it changes.
    /// </summary>
    public abstract class BindableObjectBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Scope of a property read; getters dispose it when done. Reads need no bookkeeping here.
        /// </summary>
        protected IDisposable GetPropertyTracker(string propertyName)
        {
            return new Tracker();
        }

        protected IDisposable GetPropertyTracker<T>(Expression<Func<T>> property)
        {
            return GetPropertyTracker(NameOf(property));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(NameOf(property));
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the old one.
        /// </summary>
        protected bool SetValue<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected bool SetValue<T>(ref T field, T value, Expression<Func<T>> property)
        {
            return SetValue(ref field, value, NameOf(property));
        }

        private static string NameOf<T>(Expression<Func<T>> property)
        {
            Expression body = property.Body is UnaryExpression ? ((UnaryExpression)property.Body).Operand : property.Body;
            MemberExpression member = body as MemberExpression;
            if (member == null)
                throw new ArgumentException("Not a property expression", "property");
            return member.Member.Name;
        }

        public virtual void Dispose()
        {
            PropertyChanged = null;
        }

        private class Tracker : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
