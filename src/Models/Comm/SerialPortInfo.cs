/*
 * Plain record of a serial port's name, VID, PID and description.
 */
namespace DraraDor.Models.Comm
{
    public class SerialPortInfo
    {
        public string PortName { get; set; }
        public string VID { get; set; }
        public string PID { get; set; }
        public string Description { get; set; }
    }
}
