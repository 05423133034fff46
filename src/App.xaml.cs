/*
 * Starts the WPF application: after the base startup and ResourceHelper.Initialize, it builds the
 * main window with a new MainViewModel as its DataContext and shows it.
 */
using DraraDor.Utils.Helpers;
using DraraDor.ViewModels;
using DraraDor.Views;
using System.Windows;

namespace DraraDor
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // 加载语言字典，再显示主窗口
            ResourceHelper.Initialize();
            MainWindow = new MainWindow { DataContext = new MainViewModel() };
            MainWindow.Show();
        }
    }
}
