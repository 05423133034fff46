/*
 * Collects this machine's IPv4 unicast addresses as text from every network interface whose status
 * is not Down.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DraraDor.Models.Comm
{
    public static class NetWorkHelper
    {
        /// <summary>
        /// 本机的 IPv4 地址 (如 "192.168.3.100"), 网卡地址在前, 回环地址在后
        /// </summary>
        public static string[] GetLocalIpAddress()
        {
            // OrderBy on IsLoopback is stable and sorts false before true, so loopback addresses
            // move to the end while the others keep interface order.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(x => x.OperationalStatus != OperationalStatus.Down)
                .SelectMany(x => x.GetIPProperties().UnicastAddresses)
                .Select(x => x.Address)
                .Where(x => x.AddressFamily == AddressFamily.InterNetwork)
                .OrderBy(IPAddress.IsLoopback)
                .Select(x => x.ToString())
                .ToArray();
        }
    }
}
