// Stand-in for LiveCharts, the core package (SeriesCollection, ChartValues, ChartPoint, mappers): a
// small stand-in written from DraraDor's callers, holding only the members DraraDor calls, plus
// Charting.For and Mappers.Xy so that a chart can tell where an object value such as ChartData goes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using LiveCharts.Configurations;

namespace LiveCharts
{
    /// <summary>
    /// A series as the chart sees it.
    /// </summary>
    public interface ISeriesView
    {
        IChartValues Values { get; }
    }

    /// <summary>
    /// The values of a series, with change notification so that the chart redraws.
    /// </summary>
    public interface IChartValues : IList, INotifyCollectionChanged
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }

    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }

    /// <summary>
    /// One value of a series where the chart placed it.
    /// </summary>
    public class ChartPoint
    {
        internal ChartPoint(object instance, double x, double y)
        {
            Instance = instance;
            X = x;
            Y = y;
        }

        /// <summary>
        /// The value as it is in the series' Values.
        /// </summary>
        public object Instance { get; }

        public double X { get; }

        public double Y { get; }
    }

    /// <summary>
    /// The mappers by value type: Charting.For&lt;ChartData&gt;(Mappers.Xy&lt;ChartData&gt;().X(...).Y(...)).
    /// A value with no mapper for its type is left out.
    /// </summary>
    public static class Charting
    {
        private static readonly Dictionary<Type, IPointMapper> MappersByType = new Dictionary<Type, IPointMapper>();

        public static void For<T>(CartesianMapper<T> mapper)
        {
            lock (MappersByType)
            {
                MappersByType[typeof(T)] = mapper;
            }
        }

        internal static bool TryMap(object value, int index, out double x, out double y)
        {
            x = index;
            y = 0;
            IPointMapper mapper = null;
            lock (MappersByType)
            {
                if (value == null || !MappersByType.TryGetValue(value.GetType(), out mapper))
                {
                    return false;
                }
            }
            return mapper.Map(value, index, out x, out y);
        }
    }
}

namespace LiveCharts.Configurations
{
    internal interface IPointMapper
    {
        bool Map(object value, int index, out double x, out double y);
    }

    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>()
        {
            return new CartesianMapper<T>();
        }
    }

    /// <summary>
    /// Where a T value goes: X from the value and its index (the index by default), Y from the
    /// value.
    /// </summary>
    public class CartesianMapper<T> : IPointMapper
    {
        private Func<T, int, double> _x = (value, index) => index;
        private Func<T, double> _y;

        public CartesianMapper<T> X(Func<T, int, double> x)
        {
            _x = x;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, double> y)
        {
            _y = y;
            return this;
        }

        bool IPointMapper.Map(object value, int index, out double x, out double y)
        {
            x = _x((T)value, index);
            y = _y == null ? 0 : _y((T)value);
            return _y != null;
        }
    }
}
