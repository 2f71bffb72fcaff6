// Stand-in for Microsoft.WindowsMobile.Status. The network connections are read from this
// machine; there is no phone, cradle or desktop (ActiveSync) link here, so those answer "none".
using System.Linq;
using System.Net.NetworkInformation;

namespace Microsoft.WindowsMobile.Status
{
    public static class SystemState
    {
        public static int ConnectionsCount
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Count(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            }
        }

        public static int ConnectionsCellularCount { get { return 0; } }

        public static int ConnectionsDesktopCount { get { return 0; } }

        public static bool PhoneRoaming { get { return false; } }

        public static bool CradlePresent { get { return false; } }

        public static int PhoneActiveCallCount { get { return 0; } }
    }
}
