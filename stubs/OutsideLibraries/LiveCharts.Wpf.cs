// Stand-in for LiveCharts.Wpf (ColumnSeries, Separator, Axis, CartesianChart): a small stand-in
// written from DraraDor's callers, holding only the members DraraDor calls and a plain column chart
// to show them. It draws columns, separator lines and axis labels; no legend, tooltips or animation.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public abstract class Series : ISeriesView
    {
        /// <summary>
        /// The series name; this chart draws no legend, so it is not shown.
        /// </summary>
        public string Title { get; set; }

        public IChartValues Values { get; set; }

        public Brush Fill { get; set; }

        /// <summary>
        /// Whether each value gets a label, the text of LabelPoint (or the value), over it.
        /// </summary>
        public bool DataLabels { get; set; }

        public Func<ChartPoint, string> LabelPoint { get; set; }

        /// <summary>
        /// This chart shows no tooltips, which is what false (the value DraraDor sets) asks for.
        /// </summary>
        public object ToolTip { get; set; }
    }

    public class ColumnSeries : Series
    {
        /// <summary>
        /// Space between neighbouring columns, in pixels.
        /// </summary>
        public double ColumnPadding { get; set; } = 2;

        public double MaxColumnWidth { get; set; } = 35;
    }

    /// <summary>
    /// The lines across the plot at every Step of an axis (NaN: a step picked from the range).
    /// </summary>
    public class Separator : Freezable
    {
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register(
            nameof(Step), typeof(double), typeof(Separator), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            nameof(IsEnabled), typeof(bool), typeof(Separator), new PropertyMetadata(true));

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            nameof(Stroke), typeof(Brush), typeof(Separator), new PropertyMetadata(null));

        public double Step
        {
            get { return (double)GetValue(StepProperty); }
            set { SetValue(StepProperty, value); }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new Separator();
        }
    }

    /// <summary>
    /// An axis of a CartesianChart. MinValue and MaxValue are NaN to fit the data. A label is
    /// taken from Labels (by value as index) when set, else from LabelFormatter, else the number.
    /// </summary>
    public class Axis : Freezable
    {
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            nameof(MinValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            nameof(MaxValue), typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null, OnLabelsChanged));

        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register(
            nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty SeparatorProperty = DependencyProperty.Register(
            nameof(Separator), typeof(Separator), typeof(Axis), new PropertyMetadata(null));

        public static readonly DependencyProperty LabelsRotationProperty = DependencyProperty.Register(
            nameof(LabelsRotation), typeof(double), typeof(Axis), new PropertyMetadata(0.0));

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public IList<string> Labels
        {
            get { return (IList<string>)GetValue(LabelsProperty); }
            set { SetValue(LabelsProperty, value); }
        }

        public Func<double, string> LabelFormatter
        {
            get { return (Func<double, string>)GetValue(LabelFormatterProperty); }
            set { SetValue(LabelFormatterProperty, value); }
        }

        public Separator Separator
        {
            get { return (Separator)GetValue(SeparatorProperty); }
            set { SetValue(SeparatorProperty, value); }
        }

        /// <summary>
        /// Angle of the labels in degrees, clockwise.
        /// </summary>
        public double LabelsRotation
        {
            get { return (double)GetValue(LabelsRotationProperty); }
            set { SetValue(LabelsRotationProperty, value); }
        }

        internal string LabelOf(double value)
        {
            IList<string> labels = Labels;
            if (labels != null)
            {
                int index = (int)Math.Round(value);
                return index >= 0 && index < labels.Count && Math.Abs(value - index) < 1e-9 ? labels[index] : "";
            }
            return LabelFormatter != null ? LabelFormatter(value) : value.ToString("0.##", CultureInfo.CurrentCulture);
        }

        // A change inside Labels counts as a change of the axis, so the chart redraws.
        private static void OnLabelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var axis = (Axis)d;
            if (e.OldValue is INotifyCollectionChanged oldLabels)
            {
                oldLabels.CollectionChanged -= axis.OnLabelsCollectionChanged;
            }
            if (e.NewValue is INotifyCollectionChanged newLabels)
            {
                newLabels.CollectionChanged += axis.OnLabelsCollectionChanged;
            }
        }

        private void OnLabelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Dispatcher?.BeginInvoke(new Action(() =>
            {
                if (!IsFrozen)
                {
                    WritePreamble();
                    WritePostscript();
                }
            }));
        }

        protected override Freezable CreateInstanceCore()
        {
            return new Axis();
        }
    }

    public class AxesCollection : FreezableCollection<Axis>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new AxesCollection();
        }
    }

    /// <summary>
    /// Draws the ColumnSeries of Series against the first axis of AxisX and of AxisY. A value at
    /// X = x fills the band from x to x + 1, and the X labels sit under the band centres.
    /// Clicking a column runs DataClickCommand with its ChartPoint.
    /// </summary>
    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(CartesianChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnSeriesChanged));

        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
            nameof(AxisX), typeof(AxesCollection), typeof(CartesianChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register(
            nameof(AxisY), typeof(AxesCollection), typeof(CartesianChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DataClickCommandProperty = DependencyProperty.Register(
            nameof(DataClickCommand), typeof(ICommand), typeof(CartesianChart), new PropertyMetadata(null));

        private const double LeftMargin = 48;
        private const double BottomMargin = 28;
        private const double Edge = 8;

        private readonly List<IChartValues> _watchedValues = new List<IChartValues>();
        private readonly List<KeyValuePair<Rect, ChartPoint>> _columns = new List<KeyValuePair<Rect, ChartPoint>>();

        public CartesianChart()
        {
            SetValue(AxisXProperty, new AxesCollection());
            SetValue(AxisYProperty, new AxesCollection());
        }

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        public AxesCollection AxisX
        {
            get { return (AxesCollection)GetValue(AxisXProperty); }
            set { SetValue(AxisXProperty, value); }
        }

        public AxesCollection AxisY
        {
            get { return (AxesCollection)GetValue(AxisYProperty); }
            set { SetValue(AxisYProperty, value); }
        }

        public ICommand DataClickCommand
        {
            get { return (ICommand)GetValue(DataClickCommandProperty); }
            set { SetValue(DataClickCommandProperty, value); }
        }

        private static void OnSeriesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (CartesianChart)d;
            if (e.OldValue is SeriesCollection oldSeries)
            {
                oldSeries.CollectionChanged -= chart.OnSeriesCollectionChanged;
            }
            if (e.NewValue is SeriesCollection newSeries)
            {
                newSeries.CollectionChanged += chart.OnSeriesCollectionChanged;
            }
            chart.WatchValues();
        }

        private void OnSeriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        private void OnValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        // Series and values may change on any thread; the redraw always happens on this one.
        private void Redraw()
        {
            if (CheckAccess())
            {
                WatchValues();
                InvalidateVisual();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(Redraw));
            }
        }

        private void WatchValues()
        {
            foreach (IChartValues values in _watchedValues)
            {
                values.CollectionChanged -= OnValuesChanged;
            }
            _watchedValues.Clear();
            foreach (ISeriesView series in Series ?? Enumerable.Empty<ISeriesView>())
            {
                if (series?.Values != null)
                {
                    series.Values.CollectionChanged += OnValuesChanged;
                    _watchedValues.Add(series.Values);
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            _columns.Clear();
            drawingContext.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(RenderSize));
            var plot = new Rect(LeftMargin, Edge, ActualWidth - LeftMargin - Edge, ActualHeight - Edge - BottomMargin);
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }

            // Every value of every column series, placed by the mappers.
            List<ColumnSeries> columnSeries = (Series ?? Enumerable.Empty<ISeriesView>()).OfType<ColumnSeries>().ToList();
            var points = new List<KeyValuePair<ColumnSeries, ChartPoint>>();
            // Only ColumnSeries are drawn here and other series kinds are skipped, whereas
            // LiveCharts draws them too.
            foreach (ColumnSeries series in columnSeries)
            {
                object[] values;
                try
                {
                    values = series.Values == null ? new object[0] : series.Values.Cast<object>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    // Changed on another thread while copied; the change itself asks for a redraw.
                    continue;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    if (Charting.TryMap(values[i], i, out double x, out double y))
                    {
                        points.Add(new KeyValuePair<ColumnSeries, ChartPoint>(series, new ChartPoint(values[i], x, y)));
                    }
                }
            }

            Axis axisX = AxisX?.FirstOrDefault();
            Axis axisY = AxisY?.FirstOrDefault();
            double xMin = ValueOr(axisX?.MinValue, points.Count > 0 ? points.Min(p => p.Value.X) : 0);
            double xMax = ValueOr(axisX?.MaxValue, points.Count > 0 ? points.Max(p => p.Value.X) + 1 : 1);
            double yMin = ValueOr(axisY?.MinValue, points.Count > 0 ? Math.Min(0, points.Min(p => p.Value.Y)) : 0);
            double yMax = ValueOr(axisY?.MaxValue, points.Count > 0 ? points.Max(p => p.Value.Y) * 1.1 : 1);
            if (xMax <= xMin)
            {
                xMax = xMin + 1;
            }
            if (yMax <= yMin)
            {
                yMax = yMin + 1;
            }
            Func<double, double> toPixelX = x => plot.Left + (x - xMin) / (xMax - xMin) * plot.Width;
            Func<double, double> toPixelY = y => plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height;

            // Separators and labels of the Y axis, then of the X axis (labels at band centres).
            double yStep = StepOf(axisY, yMax - yMin);
            for (double value = Math.Ceiling(yMin / yStep) * yStep; value <= yMax + yStep * 1e-6; value += yStep)
            {
                double pixel = toPixelY(value);
                DrawSeparator(drawingContext, axisY, new Point(plot.Left, pixel), new Point(plot.Right, pixel));
                FormattedText text = Text(axisY == null ? value.ToString("0.##", CultureInfo.CurrentCulture) : axisY.LabelOf(value));
                drawingContext.DrawText(text, new Point(plot.Left - 4 - text.Width, pixel - text.Height / 2));
            }
            double xStep = StepOf(axisX, xMax - xMin);
            for (double value = Math.Ceiling(xMin / xStep) * xStep; value < xMax; value += xStep)
            {
                double pixel = toPixelX(value);
                DrawSeparator(drawingContext, axisX, new Point(pixel, plot.Top), new Point(pixel, plot.Bottom));
                FormattedText text = Text(axisX == null ? value.ToString("0.##", CultureInfo.CurrentCulture) : axisX.LabelOf(value));
                var anchor = new Point(toPixelX(value + 0.5), plot.Bottom + 4);
                drawingContext.PushTransform(new RotateTransform(axisX?.LabelsRotation ?? 0, anchor.X, anchor.Y));
                drawingContext.DrawText(text, new Point(anchor.X - text.Width / 2, anchor.Y));
                drawingContext.Pop();
            }
            var axisPen = new Pen(Brushes.Gray, 1);
            drawingContext.DrawLine(axisPen, plot.BottomLeft, plot.BottomRight);
            drawingContext.DrawLine(axisPen, plot.TopLeft, plot.BottomLeft);

            // The columns: each band is shared by the column series side by side.
            drawingContext.PushClip(new RectangleGeometry(plot));
            double band = plot.Width / (xMax - xMin) / Math.Max(1, columnSeries.Count);
            double baseline = toPixelY(Math.Max(yMin, Math.Min(0, yMax)));
            foreach (KeyValuePair<ColumnSeries, ChartPoint> point in points)
            {
                ColumnSeries series = point.Key;
                double width = Math.Max(1, Math.Min(band - series.ColumnPadding, series.MaxColumnWidth));
                double center = toPixelX(point.Value.X) + band * (columnSeries.IndexOf(series) + 0.5);
                double top = toPixelY(point.Value.Y);
                var column = new Rect(center - width / 2, Math.Min(top, baseline), width, Math.Abs(baseline - top));
                drawingContext.DrawRectangle(series.Fill ?? Brushes.SteelBlue, null, column);
                _columns.Add(new KeyValuePair<Rect, ChartPoint>(column, point.Value));
                if (series.DataLabels)
                {
                    FormattedText label = Text(series.LabelPoint != null ? series.LabelPoint(point.Value) : point.Value.Y.ToString("0.##", CultureInfo.CurrentCulture));
                    drawingContext.DrawText(label, new Point(center - label.Width / 2, column.Top - label.Height));
                }
            }
            drawingContext.Pop();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Point position = e.GetPosition(this);
            foreach (KeyValuePair<Rect, ChartPoint> column in _columns)
            {
                Rect area = column.Key;
                area.Inflate(Math.Max(0, (4 - area.Width) / 2), 0);
                if (area.Contains(position) && DataClickCommand != null && DataClickCommand.CanExecute(column.Value))
                {
                    DataClickCommand.Execute(column.Value);
                    e.Handled = true;
                    return;
                }
            }
        }

        private static double ValueOr(double? value, double fallback)
        {
            return value.HasValue && !double.IsNaN(value.Value) ? value.Value : fallback;
        }

        // The separator's Step when set and sensible, else a step of 1, 2 or 5 times a power of ten
        // that gives about five intervals.
        private static double StepOf(Axis axis, double range)
        {
            double step = axis?.Separator?.Step ?? double.NaN;
            if (step > 0 && range / step <= 1000)
            {
                return step;
            }
            double rough = range / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double scaled = rough / magnitude;
            return (scaled <= 1 ? 1 : scaled <= 2 ? 2 : scaled <= 5 ? 5 : 10) * magnitude;
        }

        private static void DrawSeparator(DrawingContext drawingContext, Axis axis, Point from, Point to)
        {
            Separator separator = axis?.Separator;
            if (separator == null || separator.IsEnabled)
            {
                drawingContext.DrawLine(new Pen(separator?.Stroke ?? Brushes.LightGray, 1), from, to);
            }
        }

        private FormattedText Text(string text)
        {
            var typeface = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            return new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                FontSize, Foreground ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
    }
}
