/*
 * Collects barcode decode results into two sets of statistics and drives a LiveCharts column chart
 * of decode times. AddDecodeData is the entry point. While collection is started, each result
 * under the time cap goes into a history for the whole session. It also goes into a fixed-size
 * window, sized by SelectedStatCount, until that window fills. Session figures are recomputed from
 * the history on each call. The window figures, chart bars, category labels and axis ranges are
 * rebuilt together by UpdateDisplayData. Bound commands start, pause, reset and toggle collection,
 * and a bar click formats the chosen point into SelectedDataInfo.
 */
using DraraDor.Utils.Mvvm;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows.Media;

namespace DraraDor.Models;
/// <summary>
/// View model whose properties raise change notices through SetProperty, so the bound view
/// refreshes as each counter, rate or axis bound is assigned.
/// </summary>
public class CountModel : ObservableObject
{
    private int _frameCount;
    /// <summary>
    /// Picked once, when the instance is built, from the language current at that moment; the chart
    /// point labels and the click text reuse it.
    /// </summary>
    public string SuccessText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "成功" : "Success";
    public string NGText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "失败" : "NG";
    private double _readRate;
    private int _averageDecodeTime;
    private int _maxDecodeTime;
    private int _minDecodeTime;
    private bool _isStart;
    private bool _isStop;
    private int _allframeCount;
    private int _successCount;
    private int _ngCount;
    private double _allreadRate;
    private int _allaverageDecodeTime;
    private int _allmaxDecodeTime;
    private int _allminDecodeTime;
    private int _selectedStatCount;
    /// <summary>
    /// Window sizes offered to the view; AdjustAxisRange gives 100 and 500 their own tick spacing
    /// and bar shape.
    /// </summary>
    public ObservableCollection<int> StatCountOptions { get; set; } = [10, 20, 50, 100, 500];
    private int _allSuccessCount;
    private int _allNgCount;
    private string? _statusMessage;
    private int _labelRotation;
    /// <summary>
    /// Holds a single ColumnSeries after InitializeChart; UpdateChart and AdjustAxisRange reach it
    /// as element 0.
    /// </summary>
    public SeriesCollection ChartSeries { get; set; } = [];
    private Func<double, string> _labelFormatter;
    private double _xAxisMin;
    private double _xAxisMax;
    private double _xAxisStep;
    private double _yAxisMin;
    private double _yAxisMax;
    private double _yAxisStep;

    /// <summary>
    /// Window data: it grows up to SelectedStatCount entries after a reset and then stops taking
    /// new frames; it feeds the window statistics and the chart.
    /// </summary>
    private ObservableCollection<ChartData> _data = [];
    /// <summary>
    /// Whole-session history since the last reset, used only for the All* statistics.
    /// </summary>
    private ObservableCollection<ChartData> _allData = [];
    private ObservableCollection<ChartData> _displayData = [];

    private Separator _separator = new()
    {
        Step = 1,
        IsEnabled = true,
        Stroke = new SolidColorBrush(Colors.LightGray)
    };

    /// <summary>
    /// Held only around the window size check and append in AddDecodeData.
    /// </summary>
    private readonly object _syncLock = new();

    private bool _isRunning;
    public RelayCommand StartCommand { get; set; }
    public RelayCommand PauseCommand { get; set; }
    public RelayCommand ResetCommand { get; set; }
    public RelayCommand ToggleRunCommand { get; set; }
    public RelayCommand DataClickCommand { get; set; }

    public int LabelRotation
    {
        get => _labelRotation;
        set => SetProperty(ref _labelRotation, value);
    }

    public Separator Separator
    {
        get => _separator;
        set => SetProperty(ref _separator, value);
    }

    public Func<double, string> LabelFormatter
    {
        get => _labelFormatter;
        set => SetProperty(ref _labelFormatter, value);
    }

    public CountModel()
    {
        // SelectedStatCount is still 0 here, so XAxisMax starts at 1 until the window is set
        // below.
        XAxisMin = 1;
        XAxisMax = SelectedStatCount + 1;

        FrameCount = 0;

        AllFrameCount = 0;
        // Setting the window to 50 already runs UpdateDisplayData and moves XAxisMax to 51;
        // ChartSeries is still empty at this point, so UpdateChart skips its series block.
        SelectedStatCount = 50;
        StartCommand = new RelayCommand(StartStat, CanStartStat);
        PauseCommand = new RelayCommand(StopStat, CanStopStat);
        ResetCommand = new RelayCommand(Reset, CanReset);

        ToggleRunCommand = new RelayCommand(ToggleRun, CanToggleRun);
        DataClickCommand = new RelayCommand(DataClick, CanDataClick);

        // Done before the reset block so the closing UpdateDisplayData finds the series and the
        // chart opens empty with the default Y range of 0 to 200.
        InitializeChart();
        AllMaxDecodeTime = 0;
        AllMinDecodeTime = 0;
        AllAverageDecodeTime = 0;

        AllFrameCount = 0;
        ReadRate = 0;
        AllReadRate = 0;
        AllSuccessCount = 0;
        IsStart = false;
        RunButtonText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "▶ 开始" : "▶ Start";
        RunButtonColor = new SolidColorBrush(Colors.Green);
        RunButtonToolTip = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "点击开始解码" : "Click to Start Decoding";
        AverageDecodeTime = 0;

        FrameCount = 0;
        MaxDecodeTime = 0;
        MinDecodeTime = 0;
        SuccessCount = 0;
        NgCount = 0;
        AllNgCount = 0;
        IsRunning = false;

        _allData.Clear();
        _data.Clear();

        Categories.Clear();

        XAxisMin = 1;
        XAxisMax = SelectedStatCount + 1;
        UpdateDisplayData();
    }

    /// <summary>
    /// Rebuilds the chart from scratch by clearing every series and category, then adds one blue
    /// ColumnSeries of ChartData whose point labels show decode time and success or NG in the
    /// current language. It also puts the run button back to its stopped look.
    /// </summary>
    public void InitializeChart()
    {
        IsRunning = false;
        RunButtonText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "▶ 开始" : "▶ Start";
        RunButtonColor = new SolidColorBrush(Colors.Green);
        RunButtonToolTip = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "点击开始解码" : "Click to Start Decoding";

        ChartSeries.Clear();
        Categories.Clear();


        ColumnSeries columnSeries = new()
        {
            Title = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "解码时间" : "Decode Time",
            Values = new ChartValues<ChartData>(),
            Fill = Brushes.Blue,
            ColumnPadding = 2,
            MaxColumnWidth = 10,
            ToolTip = false,
            LabelPoint = chartPoint =>
            {
                // Points that are not ChartData get an empty label.
                if (chartPoint.Instance is ChartData data)
                {
                    var resultText = data.IsSuccess ? SuccessText : NGText;

                    if (Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese)
                    {
                        return $"解码时间: {data.DecodeTime}ms\n状态: {resultText}";
                    }
                    else
                    {
                        return $"Decode Time: {data.DecodeTime}ms\nStatus: {resultText}";
                    }
                }
                return "";
            }

        };
        ChartSeries.Add(columnSeries);
    }

    /// <summary>
    /// Flips between collecting and paused. IsRunning picks the branch and is inverted last, so
    /// IsStart and the button text, colour and tooltip describe the new state; the IsRunning setter
    /// then re-raises change notices for the three button properties.
    /// </summary>
    public void ToggleRun(object obj)
    {
        if (!IsRunning)
        {
            IsStart = true;
            RunButtonColor = new SolidColorBrush(Colors.Red);
            RunButtonToolTip = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "点击暂停" : "Click to pause";
            RunButtonText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "⏸ 暂停" : "⏸ Pause";
        }
        else
        {
            IsStart = false;
            RunButtonColor = new SolidColorBrush(Colors.Green);
            RunButtonToolTip = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "点击开始" : "Click to start";
            RunButtonText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "▶ 开始" : "▶ Start";
        }

        IsRunning = !IsRunning;
    }


    public bool CanToggleRun(object obj)
    {
        return true;
    }

    /// <summary>
    /// Backing fields of the run button properties.
    /// </summary>
    public string _runButtonText;
    public Brush _runButtonColor;
    public string _runButtonToolTip;

    /// <summary>
    /// Expects the clicked LiveCharts ChartPoint; its Instance is the ChartData copy built in
    /// UpdateChart, so FrameCount here is the window frame number.
    /// </summary>
    public void DataClick(object obj)
    {
        if ((obj as ChartPoint).Instance is ChartData data)
        {
            var resultText = data.IsSuccess ? SuccessText : NGText;

            if (Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese)
            {
                SelectedDataInfo = $"帧数：{data.FrameCount}\n解码时间: {data.DecodeTime}ms\n状态: {resultText}";
            }
            else
            {
                SelectedDataInfo = $"FrameCount：{data.FrameCount}\nDecode Time: {data.DecodeTime}ms\nStatus: {resultText}";
            }
        }
    }
    /// <summary>
    /// Enabled only once the window holds at least one frame.
    /// </summary>
    public bool CanDataClick(object obj)
    {
        return _data.Any();
    }

    /// <summary>
    /// Returns to the freshly built state: counters, rates and times go to zero, both histories and
    /// the categories are emptied, collection stops and the button reads Start again. With IsStart
    /// false, AddDecodeData ignores results until collection is started again; the closing
    /// UpdateDisplayData redraws the empty chart.
    /// </summary>
    public void Reset(object obj)
    {
        AllMaxDecodeTime = 0;
        AllMinDecodeTime = 0;
        AllAverageDecodeTime = 0;

        AllFrameCount = 0;
        ReadRate = 0;
        AllReadRate = 0;
        AllSuccessCount = 0;

        IsStart = false;
        RunButtonText = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "▶ 开始" : "▶ Start";
        RunButtonColor = new SolidColorBrush(Colors.Green);
        RunButtonToolTip = Utils.Helpers.ResourceHelper.CurrentLanguage == Utils.Helpers.AppLanguage.Chinese ? "点击开始解码" : "Click to Start Decoding";
        AverageDecodeTime = 0;

        FrameCount = 0;
        MaxDecodeTime = 0;
        MinDecodeTime = 0;
        SuccessCount = 0;
        NgCount = 0;
        AllNgCount = 0;
        IsRunning = false;

        _allData.Clear();
        _data.Clear();

        Categories.Clear();
        XAxisMin = 1;
        XAxisMax = SelectedStatCount + 1;
        UpdateDisplayData();
    }

    /// <summary>
    /// Sets only IsStart; unlike ToggleRun, it leaves IsRunning and the run button as they were.
    /// </summary>
    public void StartStat(object obj)
    {
        IsStart = true;
    }

    public bool CanStartStat(object obj)
    {
        return true;
    }

    public bool CanReset(object obj)
    {
        return true;
    }

    public void StopStat(object obj)
    {
        IsStart = false;
    }

    public bool CanStopStat(object obj)
    {
        return true;
    }

    /// <summary>
    /// Recomputes session figures over the successful entries of _allData only. For example, 3
    /// successes at 20, 30 and 40 ms among 4 frames give max 40, min 20, average 30 and AllReadRate
    /// 0.75. With no success the times return to 0 and AllReadRate keeps its last value.
    /// </summary>
    private void UpdateStats()
    {
        var successResults = _allData.Where(data => data.IsSuccess).ToList();
        if (successResults.Any())
        {
            AllMaxDecodeTime = successResults.Max(data => data.DecodeTime);
            AllMinDecodeTime = successResults.Min(data => data.DecodeTime);
            AllAverageDecodeTime = (int)successResults.Average(data => data.DecodeTime);
            AllReadRate = (double)successResults.Count / _allData.Count;
        }
        else
        {
            AllMaxDecodeTime = 0;
            AllMinDecodeTime = 0;
            AllAverageDecodeTime = 0;
        }
    }

    /// <summary>
    /// Order matters: the session history and its statistics are updated for every accepted result,
    /// then the window only if it still has room, then the display.
    /// </summary>
    public void AddDecodeData(BarcodeInfo barcodeInfo)
    {
        // Results arriving while collection is stopped are dropped and counted nowhere.
        if (!IsStart)
        {
            return;
        }
        // Decode times above 1000 ms are discarded before any counter moves, so they affect
        // neither the session nor the window.
        if (barcodeInfo.DecodeTime > 1000)
        {
            return;
        }
        AllFrameCount++;

        if (barcodeInfo.IsSuccess)
        {
            AllSuccessCount++;
        }
        else
        {
            AllNgCount++;
        }

        // Session entries carry a green or red Color by outcome; the window entries below do not
        // set it.
        _allData.Add(new CustomChartData()
        {
            FrameCount = AllFrameCount,
            DecodeTime = barcodeInfo.DecodeTime,
            IsSuccess = barcodeInfo.IsSuccess,
            Color = barcodeInfo.IsSuccess ? Colors.Green : Colors.Red
        });

        UpdateStats();

        lock (_syncLock)
        {
            // Once the window is full the method returns here, so later frames reach only the
            // session figures. The chart and window statistics stay as they are until Reset or a
            // larger window.
            if (_data.Count >= SelectedStatCount)
            {
                return;
            }
            // FrameCount counts window frames and stays equal to _data.Count after this append;
            // CalculateStatistics divides by it.
            FrameCount++;
            _data.Add(
                new CustomChartData()
                {
                    FrameCount = FrameCount,
                    DecodeTime = barcodeInfo.DecodeTime,
                    IsSuccess = barcodeInfo.IsSuccess,
                }
            );

            if (barcodeInfo.IsSuccess)
            {
                SuccessCount++;
            }
            else
            {
                NgCount++;
            }
        }

        UpdateDisplayData();
    }

    /// <summary>
    /// Window size. Values under 1 are raised to 1, and an actual change redraws the chart and
    /// window statistics. Entries already in _data are kept, so shrinking it below the current
    /// count still shows them all, and growing it lets new frames in again.
    /// </summary>
    public int SelectedStatCount
    {
        get => _selectedStatCount;
        set
        {
            if (value < 1)
            {
                value = 1;
            }
            if (SetProperty(ref _selectedStatCount, value))
            {
                UpdateDisplayData();
            }
        }
    }

    private ObservableCollection<string> _categories = [];

    public ObservableCollection<string> Categories
    {
        get => _categories;
        set => SetProperty(ref _categories, value);
    }

    private string? _selectedDataInfo;

    /// <summary>
    /// Window statistics first, then the chart; both read _data.
    /// </summary>
    private void UpdateDisplayData()
    {
        CalculateStatistics();
        UpdateChart();
    }

    private void UpdateChart()
    {
        // Axis bounds follow the window, not the data: a window of 50 gives X from 1 to 51.
        XAxisMin = 1;
        XAxisMax = SelectedStatCount + 1;

        Categories.Clear();

        if (ChartSeries.Count > 0)
        {
            if (ChartSeries[0] is ColumnSeries columnSeries)
            {
                // The series receives fresh ChartData copies of the window entries, rebuilt in
                // full on every call.
                columnSeries.Values.Clear();
                foreach (var data in _data)
                {
                    columnSeries.Values.Add(new ChartData
                    {
                        DecodeTime = data.DecodeTime,
                        IsSuccess = data.IsSuccess,
                        FrameCount = data.FrameCount
                    });
                }

                Categories.Clear();
                XAxisStep = 1;

                // Labels are each frame number minus one, plus a closing label for the last frame:
                // frames 1, 2 and 3 give "0", "1", "2", "3", one more label than bars.
                foreach (var data in _data)
                {
                    Categories.Add((data.FrameCount - 1).ToString());
                }
                if (_data.Count > 0)
                {
                    Categories.Add(_data[_data.Count - 1].FrameCount.ToString());
                }
            }

            // Only reached when a series exists, which AdjustAxisRange needs because it casts
            // element 0 to ColumnSeries.
            AdjustAxisRange();
        }
    }

    public double XAxisMin
    {
        get => _xAxisMin;
        set => SetProperty(ref _xAxisMin, value);
    }

    public double XAxisMax
    {
        get => _xAxisMax;
        set => SetProperty(ref _xAxisMax, value);
    }

    public double XAxisStep
    {
        get => _xAxisStep;
        set => SetProperty(ref _xAxisStep, value);
    }

    public double YAxisMin
    {
        get => _yAxisMin;
        set => SetProperty(ref _yAxisMin, value);
    }

    public double YAxisMax
    {
        get => _yAxisMax;
        set => SetProperty(ref _yAxisMax, value);
    }

    public double YAxisStep
    {
        get => _yAxisStep;
        set => SetProperty(ref _yAxisStep, value);
    }

    /// <summary>
    /// Sets tick spacing, bar shape and Y bounds from the current window size and data.
    /// </summary>
    private void AdjustAxisRange()
    {
        // Equals SelectedStatCount, since UpdateChart has just set the bounds to 1 and
        // SelectedStatCount + 1; so a window of 500 gives an interval of 50, and windows of 10, 20
        // or 50 give 1.
        double xRange = XAxisMax - XAxisMin;
        // Labels tilt once more than 50 window frames are collected.
        LabelRotation = FrameCount > 50 ? 50 : 0;

        int interval = 1;
        if (SelectedStatCount == 100)
            interval = 10;
        // Above 100 the wider interval wins. Window 100 gives an X range of exactly 100, so it
        // keeps 10.
        if (xRange > 100)
            interval = 50;

        // At 500 bars the columns drop their padding and shrink to a maximum width of 1 so they
        // fit; other windows use padding 2 and width 10.
        if (SelectedStatCount == 500)
        {
            (ChartSeries[0] as ColumnSeries).ColumnPadding = 0;
            (ChartSeries[0] as ColumnSeries).DataLabels = false;
            (ChartSeries[0] as ColumnSeries).MaxColumnWidth = 1;
        }
        else
        {
            (ChartSeries[0] as ColumnSeries).ColumnPadding = 2;
            (ChartSeries[0] as ColumnSeries).DataLabels = false;
            (ChartSeries[0] as ColumnSeries).MaxColumnWidth = 10;
        }


        // The formatter reads Separator when the axis draws, so it uses the separator assigned
        // just below and shows only values on a multiple of its Step; with interval 10, 30 is
        // shown and 31 is blank.
        LabelFormatter = value => (value % Separator.Step == 0) ? value.ToString("N0") : "";

        Separator = new Separator
        {
            Step = interval,
            Stroke = new SolidColorBrush(Colors.LightGray)
        };

        // Y axis range handling
        var validData = _data.Where(cd => cd.DecodeTime >= 0).ToList();
        // Decode times of 50 and 150 give a range of 100, padding 15, bounds 35 to 165 and a step
        // of ceil(130 / 5) = 26.
        if (validData.Any())
        {
            double minTime = validData.Min(cd => cd.DecodeTime);
            double maxTime = validData.Max(cd => cd.DecodeTime);
            double range = maxTime - minTime;

            // Add padding based on data range
            if (range == 0)
            {
                // If all values are the same, create artificial padding
                range = Math.Max(20, maxTime * 0.2); // At least 20ms or 20% of value
                // With every value at 100 ms the padding is 20, giving 90 to 110; at 40 ms it is
                // also 20, giving 30 to 50.
                minTime -= range / 2;
                maxTime += range / 2;
            }
            else
            {
                // Add padding of 15% of range, at least 10
                double padding = Math.Max(range * 0.15, 10);
                minTime = Math.Floor(minTime - padding);
                maxTime = Math.Ceiling(maxTime + padding);
            }

            // Bounds below zero are clamped, so small values keep the axis starting at 0.
            YAxisMin = Math.Max(0, minTime);
            YAxisMax = maxTime;
            // Five intervals across the span, rounded up; a span of 20 gives 4, which the next
            // step raises to 10.
            YAxisStep = Math.Ceiling((YAxisMax - YAxisMin) / 5);

            // Ensure minimum step size
            YAxisStep = Math.Max(YAxisStep, 10);
        }
        else
        {
            // Default range
            YAxisMin = 0;
            YAxisMax = 200;
            YAxisStep = 20;
        }
    }

    public string? SelectedDataInfo
    {
        get => _selectedDataInfo;
        set => SetProperty(ref _selectedDataInfo, value);
    }

    /// <summary>
    /// Window figures: ReadRate comes from the counters, and the times come from successful entries
    /// only. For example, 5 window frames with 4 successes give ReadRate 0.8. An empty window sets
    /// everything to 0 and returns before any division by FrameCount.
    /// </summary>
    private void CalculateStatistics()
    {
        if (_data == null || !_data.Any())
        {
            ReadRate = 0;
            AverageDecodeTime = 0;
            MaxDecodeTime = 0;
            MinDecodeTime = 0;
            return;
        }

        var successResults = _data.Where(x => x.IsSuccess).ToList();

        ReadRate = (double)SuccessCount / FrameCount;
        AverageDecodeTime = successResults.Any() ? (int)successResults.Average(x => x.DecodeTime) : 0;
        MaxDecodeTime = successResults.Any() ? successResults.Max(x => x.DecodeTime) : 0;
        MinDecodeTime = successResults.Any() ? successResults.Min(x => x.DecodeTime) : 0;
    }

    /// <summary>
    /// Gates AddDecodeData; it changes only through the commands, ToggleRun and Reset.
    /// </summary>
    public bool IsStart
    {
        get => _isStart;
        private set => SetProperty(ref _isStart, value);
    }

    public bool IsStop
    {
        get => _isStop;
        private set => SetProperty(ref _isStop, value);
    }

    public double ReadRate
    {
        get => _readRate;
        private set => SetProperty(ref _readRate, value);
    }

    public int AverageDecodeTime
    {
        get => _averageDecodeTime;
        private set => SetProperty(ref _averageDecodeTime, value);
    }

    public int MaxDecodeTime
    {
        get => _maxDecodeTime;
        private set => SetProperty(ref _maxDecodeTime, value);
    }

    public int MinDecodeTime
    {
        get => _minDecodeTime;
        private set => SetProperty(ref _minDecodeTime, value);
    }

    public string? StatusMessage
    {
        get => _statusMessage;
        set => SetProperty(ref _statusMessage, value);
    }


    public double AllReadRate
    {
        get => _allreadRate;
        private set => SetProperty(ref _allreadRate, value);
    }

    public int AllAverageDecodeTime
    {
        get => _allaverageDecodeTime;
        private set => SetProperty(ref _allaverageDecodeTime, value);
    }

    public int AllMaxDecodeTime
    {
        get => _allmaxDecodeTime;
        private set => SetProperty(ref _allmaxDecodeTime, value);
    }

    public int AllMinDecodeTime
    {
        get => _allminDecodeTime;
        private set => SetProperty(ref _allminDecodeTime, value);
    }

    public int AllSuccessCount
    {
        get => _allSuccessCount;
        private set => SetProperty(ref _allSuccessCount, value);
    }

    public int SuccessCount
    {
        get => _successCount;
        private set => SetProperty(ref _successCount, value);
    }

    public int NgCount
    {
        get => _ngCount;
        private set => SetProperty(ref _ngCount, value);
    }

    public int AllNgCount
    {
        get => _allNgCount;
        private set => SetProperty(ref _allNgCount, value);
    }

    public int FrameCount
    {
        get => _frameCount;
        private set => SetProperty(ref _frameCount, value);
    }

    public int AllFrameCount
    {
        get => _allframeCount;
        private set => SetProperty(ref _allframeCount, value);
    }

    public bool IsRunning
    {
        get => _isRunning;
        set
        {
            if (SetProperty(ref _isRunning, value))
            {
                OnPropertyChanged(nameof(RunButtonText));
                OnPropertyChanged(nameof(RunButtonColor));
                OnPropertyChanged(nameof(RunButtonToolTip));
            }
        }
    }

    public string RunButtonText
    {
        get => _runButtonText;
        set => SetProperty(ref _runButtonText, value);
    }

    public Brush RunButtonColor
    {
        get => _runButtonColor;
        set => SetProperty(ref _runButtonColor, value);
    }

    public string RunButtonToolTip
    {
        get => _runButtonToolTip;
        set => SetProperty(ref _runButtonToolTip, value);
    }
}

/// <summary>
/// Adds a display colour to ChartData; only _allData entries set it.
/// </summary>
public class CustomChartData : ChartData
{
    public Color Color { get; set; }
}
