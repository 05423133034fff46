/*
 * Carries any object in the Data dependency property. As a Freezable placed in resources, it picks
 * up the inherited DataContext, so elements outside the visual tree can bind through the proxy's
 * Data.
 */
using System.Windows;

namespace DraraDor.Utils.Mvvm
{
    /// <summary>
    /// 绑定代理类 ，绑定数据上下文至类内部，即可以使得子控件访问父控件的上下文
    /// </summary>
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable cloning calls this, so it must return a new BindingProxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));
    }
}
