/*
 * Exposes a settable integer Index for items that carry a position.
 */
using System;

namespace DraraDor.Utils.Interfaces
{
    public interface IIndex
    {
        int Index { get; set; }
    }
}
