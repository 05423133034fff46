/*
 * Exposes a settable Name string for items that carry a name.
 */
namespace DraraDor.Utils.Interfaces
{
    public interface IName
    {
        string Name { get; set; }
    }
}
