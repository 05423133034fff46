/*
 * A toggle button that adds a MenuContent dependency property. The property holds any object,
 * defaults to null, and can be bound or styled like any other dependency property.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace DraraDor.Controls
{
    public class MenuToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public static readonly DependencyProperty MenuContentProperty = DependencyProperty.Register("MenuContent",
            typeof(object), typeof(MenuToggleButton), new PropertyMetadata(null));

        public object MenuContent
        {
            get => GetValue(MenuContentProperty);
            set => SetValue(MenuContentProperty, value);
        }
    }
}
