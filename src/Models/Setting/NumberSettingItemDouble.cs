/*
 * Decimal setting with an observable range and value, a factory default, a previous value and a
 * modified flag. Its StepSize depends on the current Value and is announced again whenever Value
 * actually changes.
 */
using System;
using System.ComponentModel;
using DraraDor.Utils.Helpers;

namespace DraraDor.Models.Setting
{
    public class NumberSettingItemDouble : SettingItemBase, INotifyPropertyChanged
    {
        private double _max;
        private double _min;
        private double _value;
        private bool _isModified;

        /// <summary>
        /// 设置的最大值
        /// </summary>
        public double Max
        {
            get => _max;
            set => SetProperty(ref _max, value);
        }

        /// <summary>
        /// 设置的最小值
        /// </summary>
        public double Min
        {
            get => _min;
            set => SetProperty(ref _min, value);
        }

        public double StepSize
        {
            get
            {
                // The step grows with the value: 1.5 gives 0.0625, 3 gives 0.125, and 4 or more
                // gives 0.25; every value below 2, negatives included, gets the smallest step.
                if (Value < 2)
                    return 0.0625;
                if (Value < 4)
                    return 0.125;
                return 0.25;
                //0.5-2：0.0625（1/16）
                //2-4：0.125（1/8）
                //4以上：0.25（1/4）
            }
        }

        /// <summary>
        /// Unlike the integer item, changing Value here does not set IsModified.
        /// </summary>
        public double Value
        {
            get => _value;
            set
            {
                Console.WriteLine($"Value changing from {_value} to {value}");
                // StepSize is computed, so its notification is raised only when SetProperty
                // reports an actual change.
                if (SetProperty(ref _value, value))
                {
                    OnPropertyChanged(nameof(StepSize));
                }
            }
        }

        /// <summary>
        /// 扫码枪里面出厂的默认值
        /// </summary>
        public double DefaultValue { get; set; }

        public double OldValue { get; set; }

        public bool IsModified
        {
            get => _isModified;
            set => SetProperty(ref _isModified, value);
        }

        public override string ToString()
        {
            if (ResourceHelper.CurrentLanguage==AppLanguage.Chinese)
            {
                return string.Format("{0}, 默认: {1}, 范围: {2}-{3}", Name, DefaultValue, Min, Max);
            }
            return string.Format("{0}, Default: {1}, Range: {2}-{3}", Name, DefaultValue, Min, Max);
            
        }

        public void RaiseValueChanged()
        {
            OnPropertyChanged(nameof(Value));
        }
    }
}
