// Stand-in for MahApps.Metro (ProgressRing, TreeHelper): a small stand-in written from DraraDor's
// callers, holding only the members DraraDor calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// A busy indicator: a quarter arc that turns round a faint track while IsActive is true and
    /// the control is visible. It draws itself, so it needs no template.
    /// </summary>
    public class ProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(ProgressRing),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, OnIsActiveChanged));

        private static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle", typeof(double), typeof(ProgressRing),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        static ProgressRing()
        {
            WidthProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(60.0));
            HeightProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(60.0));
            HorizontalAlignmentProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            VerticalAlignmentProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(VerticalAlignment.Center));
            FocusableProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(false));
        }

        public ProgressRing()
        {
            IsVisibleChanged += (sender, e) => UpdateSpin();
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ProgressRing)d).UpdateSpin();
        }

        // The animation only runs while it can be seen, so a hidden ring costs nothing.
        private void UpdateSpin()
        {
            if (IsActive && IsVisible)
            {
                var spin = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever };
                BeginAnimation(AngleProperty, spin);
            }
            else
            {
                BeginAnimation(AngleProperty, null);
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!IsActive)
            {
                return;
            }
            double size = Math.Min(ActualWidth, ActualHeight);
            double thickness = Math.Max(2, size / 10);
            double radius = (size - thickness) / 2;
            if (radius <= 0)
            {
                return;
            }
            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            Brush brush = Foreground ?? Brushes.SteelBlue;

            drawingContext.PushOpacity(0.2);
            drawingContext.DrawEllipse(null, new Pen(brush, thickness), center, radius, radius);
            drawingContext.Pop();

            double angle = (double)GetValue(AngleProperty);
            var arc = new StreamGeometry();
            using (StreamGeometryContext context = arc.Open())
            {
                context.BeginFigure(PointOnCircle(center, radius, angle), false, false);
                context.ArcTo(PointOnCircle(center, radius, angle + 90), new Size(radius, radius), 0, false, SweepDirection.Clockwise, true, false);
            }
            var pen = new Pen(brush, thickness) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
            drawingContext.DrawGeometry(null, pen, arc);
        }

        private static Point PointOnCircle(Point center, double radius, double degrees)
        {
            double radians = degrees * Math.PI / 180;
            return new Point(center.X + radius * Math.Cos(radians), center.Y + radius * Math.Sin(radians));
        }
    }

    /// <summary>
    /// Searches of the element tree.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// Depth-first search below parent for the first T; with a childName, only a
        /// FrameworkElement of that Name matches. Where an element has no visual children yet
        /// (say it has not been shown), its logical children are searched instead.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName = null) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            foreach (DependencyObject child in ChildrenOf(parent))
            {
                if (child is T match && (childName == null || (child is FrameworkElement element && element.Name == childName)))
                {
                    return match;
                }
                T found = FindChild<T>(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The nearest ancestor of child that is a T, following visual parents and, where an
        /// element has none, logical parents. Returns null when there is none.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = ParentOf(child);
            while (parent != null)
            {
                if (parent is T match)
                {
                    return match;
                }
                parent = ParentOf(parent);
            }
            return null;
        }

        private static IEnumerable<DependencyObject> ChildrenOf(DependencyObject parent)
        {
            int count = parent is Visual || parent is Visual3D ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
                yield break;
            }
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is DependencyObject dependencyObject)
                {
                    yield return dependencyObject;
                }
            }
        }

        private static DependencyObject ParentOf(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }
            if (child is ContentElement contentElement)
            {
                return ContentOperations.GetParent(contentElement) ?? LogicalTreeHelper.GetParent(contentElement);
            }
            if (child is Visual || child is Visual3D)
            {
                return VisualTreeHelper.GetParent(child) ?? LogicalTreeHelper.GetParent(child);
            }
            return LogicalTreeHelper.GetParent(child);
        }
    }
}
