/*
 * Clears all selected items of the attached element when either mouse button is pressed on it, but
 * only if the element is a MultiSelector such as a DataGrid. OnAttached subscribes the handler to
 * both button events, and OnDetaching removes it from both.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace DraraDor.Utils.Behaviors
{
    public sealed class ClearSelectionsBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.MouseLeftButtonDown += AssociatedObject_MouseButtonDown;
            AssociatedObject.MouseRightButtonDown += AssociatedObject_MouseButtonDown;
        }

        private void AssociatedObject_MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // sender is the attached element itself, so an element of any other type is left
            // untouched.
            if (sender is MultiSelector multiSelector)
            {
                multiSelector.UnselectAll();
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.MouseLeftButtonDown -= AssociatedObject_MouseButtonDown;
            AssociatedObject.MouseRightButtonDown -= AssociatedObject_MouseButtonDown;
        }
    }
}
