/*
 * Checks that the hardware ID is the hash of the CPU ID. It also checks that an IPv4 address
 * reported for this machine can be bound.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class SystemInfoTests
    {
        [Fact]
        public void HardwareIdHashesTheCpuIdAndTheIpAddressIsThisMachines()
        {
            Assert.NotEmpty(NSystemInfo.GetCPUID());
            Assert.Equal(NSecurity.GetHash(NSystemInfo.GetCPUID()), NSystemInfo.GetHardwareID());

            // GetIPAddress is comma-separated, and port 0 lets the system pick any free port.
            IPAddress address = NSystemInfo.GetIPAddress().Split(',').Select(IPAddress.Parse).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            TcpListener listener = new TcpListener(address, 0);
            listener.Start();
            listener.Stop();
        }
    }
}
