/*
 * Lets a model report, through a settable flag, whether it is in error.
 */
namespace DraraDor.Utils.Interfaces
{
    public interface IError
    {
        bool IsError { get; set; }
    }
}
