/*
 * Base for view models that raises PropertyChanging before a value changes and PropertyChanged
 * after it. Each SetProperty-style method compares the old and new values and returns false
 * without raising anything when they are equal. Otherwise it raises changing, stores the value and
 * raises changed, in that order. The overloads differ in where the value lives (a ref field, or a
 * callback that writes it elsewhere) and in which comparer is used. CallerMemberName fills in the
 * property name when the method is called from a setter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DraraDor.Utils.Mvvm
{
    /// <summary>
    /// VM核心类
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged, INotifyPropertyChanging
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// These two are virtual so subclasses can hook every notification; the string overloads
        /// below route through them.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            PropertyChanging?.Invoke(this, e);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Example: with field 3 and newValue 3, it returns false and raises no events. With
        /// newValue 4, it raises PropertyChanging while the field still reads 3, then
        /// PropertyChanged once it reads 4.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            field = newValue;

            OnPropertyChanged(propertyName);

            return true;
        }
        /// <summary>
        /// Uses the same comparison, event order and return value as the field-based SetProperty
        /// above.
        /// </summary>
        protected bool SetPropertyRaised<T>(ref T field, T newValue, bool isRaised, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            field = newValue;

            OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// comparer must be non-null; it replaces EqualityComparer&lt;T&gt;.Default, for example to
        /// compare strings ignoring case.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T newValue, IEqualityComparer<T> comparer, [CallerMemberName] string propertyName = null)
        {
            if (comparer.Equals(field, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            field = newValue;

            OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// For values not stored in a field of this object. The caller passes the current value,
        /// and callback performs the write between the two events, so the callback runs only when
        /// the values differ.
        /// </summary>
        protected bool SetProperty<T>(T oldValue, T newValue, System.Action<T> callback, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            callback(newValue);
            OnPropertyChanged(propertyName);

            return true;
        }

        protected bool SetProperty<T>(T oldValue, T newValue, IEqualityComparer<T> comparer, System.Action<T> callback, [CallerMemberName] string propertyName = null)
        {
            if (comparer.Equals(oldValue, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            callback(newValue);
            OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// The model is handed to callback together with the new value, so the lambda can write to
        /// it without capturing it; TModel must be a reference type.
        /// </summary>
        protected bool SetProperty<TModel, T>(T oldValue, T newValue, TModel model, System.Action<TModel, T> callback, [CallerMemberName] string propertyName = null) where TModel : class
        {
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            callback(model, newValue);
            OnPropertyChanged(propertyName);

            return true;
        }

        protected bool SetProperty<TModel, T>(T oldValue, T newValue, IEqualityComparer<T> comparer, TModel model, System.Action<TModel, T> callback, [CallerMemberName] string propertyName = null) where TModel : class
        {
            if (comparer.Equals(oldValue, newValue))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            callback(model, newValue);
            OnPropertyChanged(propertyName);

            return true;
        }
    }
}
