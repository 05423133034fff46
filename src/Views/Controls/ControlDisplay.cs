/*
 * A ContentControl that adds two string dependency properties, Title and Description, both
 * defaulting to null, so a template can show a heading and a description around any content. The
 * static constructor registers both properties before any instance exists. It also overrides the
 * default style key, so WPF looks up a theme style keyed to ControlDisplay.
 */
using System.Windows;
using System.Windows.Controls;

namespace DraraDor.Views.Controls
{
    public class ControlDisplay : ContentControl
    {
        public static readonly DependencyProperty TitleProperty;

        public static readonly DependencyProperty DescriptionProperty;

        static ControlDisplay()
        {
            TitleProperty = DependencyProperty.Register(
                "Title",
                typeof(string),
                typeof(ControlDisplay),
                new PropertyMetadata(null)
            );
            DescriptionProperty = DependencyProperty.Register(
                "Description",
                typeof(string),
                typeof(ControlDisplay),
                new PropertyMetadata(null)
            );

            // Without this override, the control would use the inherited ContentControl style,
            // which knows nothing of Title or Description.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ControlDisplay),
                new FrameworkPropertyMetadata(typeof(ControlDisplay))
            );
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
    }
}
