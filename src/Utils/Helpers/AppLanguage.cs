/*
 * The two interface languages the application can switch between.
 */
using System.Windows;

namespace DraraDor.Utils.Helpers
{
    public enum AppLanguage
    {
        English,
        Chinese
    }
}
