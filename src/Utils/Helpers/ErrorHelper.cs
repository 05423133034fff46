/*
 * Provides the IsError attached property, which marks WPF elements as being in error and defaults
 * to false. An extension method resets IsError on a set of IError objects.
 */
using DraraDor.Utils.Interfaces;
using System.Collections.Generic;
using System.Windows;

namespace DraraDor.Utils.Helpers
{
    public static class ErrorHelper
    {
        public static readonly DependencyProperty IsErrorProperty =
           DependencyProperty.RegisterAttached("IsError", typeof(bool), typeof(ErrorHelper), new PropertyMetadata(false));

        public static void ClearError(this IEnumerable<IError> objs)
        {
            foreach (var item in objs)
            {
                item.IsError = false;
            }
        }

        /// <summary>
        /// WPF finds an attached property's accessors by name, so this Get/Set pair must keep the
        /// IsError suffix.
        /// </summary>
        public static bool GetIsError(DependencyObject obj)
        {
            return (bool)(obj.GetValue(IsErrorProperty));
        }
        public static void SetIsError(DependencyObject obj, bool value)
        {
            obj.SetValue(IsErrorProperty, value);
        }
    }
}
