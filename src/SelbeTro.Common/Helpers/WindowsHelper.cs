using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;

namespace SelbeTro.Common.Helpers
{
    /// <summary>
    /// Queries of the machine the program runs on.
    /// </summary>
    public class WindowsHelper
    {
        /// <summary>
        /// The MAC address of the primary network interface (the first one that is up and not a
        /// loopback), as 12 hex digits without separators; empty when there is none.
        /// </summary>
        public static string GetMacAddress()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6)
                .OrderByDescending(n => n.OperationalStatus == OperationalStatus.Up)
                .FirstOrDefault();
            return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
        }

        /// <summary>
        /// True only when the Windows service exists and is running. Where the machine has no
        /// service manager, no service runs.
        /// </summary>
        public static bool CheckServiceExistAndStarted(string serviceName)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                    return service.Status == ServiceControllerStatus.Running;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
