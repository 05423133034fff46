/*
 * Lets an object answer, as a bool, whether its window may close.
 */
namespace DraraDor.Utils.Interfaces
{
    public interface IWindowClosing
    {
        bool CanWindowClose();
    }
}
