/*
 * Provides a fixed manufacturer name through a static read-only property.
 */
namespace DraraDor.Models
{
    public static class ManafactureInfo
    {
        public static string Name => "ralvera";
    }
}
