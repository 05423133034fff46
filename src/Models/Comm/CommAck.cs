/*
 * Plain holder for an acknowledgement's type, value, argument and version, set through public
 * properties.
 */
using DraraDor.Utils.Helpers;
using System;


namespace DraraDor.Models.Comm
{
    public class CommAck
    {
        public AckType AckType { get; set; }
        public string Value { get; set; }
        public string Arg { get; set; }
        public string Version { get; set; }

        public CommAck() { }
    }
}
