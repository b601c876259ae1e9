/*
 * Finds license servers on the local network by sending one UDP datagram from each local IPv4
 * address and collecting the replies. Search first gathers the distinct IPv4 addresses of wireless
 * and Ethernet adapters, plus loopback. It then binds one non-blocking UDP socket per address and
 * sends the request bytes to port 5009, at the broadcast address or, for the loopback socket, at
 * loopback itself. After a fixed half-second wait it drains each socket and keeps only replies
 * whose first four bytes match the request and whose bytes pass a modulo-256 sum check. Each name
 * in a kept reply becomes a ConnectionInfo, and replies from the machine's own addresses are
 * reported as the local host.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using NetworkModels;
using Shared.Core;

using Ui.Constants;

using StringProtection=Ui.Model.Services.Protection;

namespace Ui.Model.Services
{
    /// <summary>
    /// In charge of discovering Renbetec license servers using UDP broadcast
    /// </summary>
    internal static class LicenseServerDiscovery
    {
#pragma warning disable 0414
        private const string Label = "DiscoveryServers";
#pragma warning restore 0414

        /// <summary>
        /// Locate and return all Renbetec license servers on LAN using UDP broadcast
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ConnectionInfo> Search()
        {
            // These four bytes are both the whole request payload and the prefix a reply must
            // start with to be accepted.
            byte[] key = new byte[] { 198, 083, 250, 71 };
            List<IPAddress> ipList = new List<IPAddress>();

            // Get information about the IP addresses for all the network interfaces.
            NetworkInterface[] networkInterfaceArray = NetworkInterface.GetAllNetworkInterfaces();
            Logger.LogDebug(
                StringProtection.Strings.Get(172722) 
                + networkInterfaceArray.Length, 
                StringProtection.Strings.Get(172778));

            foreach (NetworkInterface networkInterface in networkInterfaceArray)
            {
                Logger.LogDebug(string.Format(
                        StringProtection.Strings.Get(172814), 
                        networkInterface.Description, networkInterface.NetworkInterfaceType),
                    StringProtection.Strings.Get(172778));

                // Only wireless and Ethernet adapters are scanned, and loopback is added on its
                // own after this loop.
                if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    foreach (UnicastIPAddressInformation ipInformation in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        Logger.LogDebug(string.Format(
                                StringProtection.Strings.Get(172894), 
                                ipInformation.Address, 
                                ipInformation.Address.AddressFamily),
                            StringProtection.Strings.Get(172778));

                        // Only IPv4 addresses are kept, since the sockets are created as
                        // InterNetwork and the broadcast target is the IPv4 limited broadcast
                        // address.
                        if (ipInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            Logger.LogTrace(string.Format(
                                    StringProtection.Strings.Get(172932), 
                                    ipInformation.Address),
                                StringProtection.Strings.Get(172778));

                            // An address seen on two adapters is kept once, so it gets a single
                            // socket and a single request.
                            if (!ipList.Contains(ipInformation.Address))
                            {
                                Logger.LogTrace(string.Format(
                                        StringProtection.Strings.Get(172984), 
                                        ipInformation.Address),
                                    StringProtection.Strings.Get(172778));

                                ipList.Add(ipInformation.Address);
                            }
                        }
                    }
                }
            }

            // Check if loopback address is in our ip list
            if (!ipList.Contains(IPAddress.Loopback))
            {
                // Adding loopback lets a server on this machine be found even when no adapter
                // qualifies.
                ipList.Add(IPAddress.Loopback);
            }

            // The array has room for every address, but index advances only after a successful
            // bind and send, so the slot of an address that failed to bind is reused by the next
            // one and trailing slots can stay null.
            Socket[] sockets = new Socket[ipList.Count];
            int index = 0;

            foreach (IPAddress ip in ipList)
            {
                Logger.LogTrace(string.Format(
                        StringProtection.Strings.Get(173030), 
                        ip), 
                    StringProtection.Strings.Get(172778));

                sockets[index] = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Port 0 lets the system pick a free port, and replies come back to that port on
                // this same socket.
                IPEndPoint ipEndPoint = new IPEndPoint(ip, 0);

                Logger.LogTrace(
                    StringProtection.Strings.Get(173094), 
                    StringProtection.Strings.Get(172778));

                // Bind on ip and available port
                try
                {
                    Logger.LogTrace(
                        StringProtection.Strings.Get(173150), 
                        StringProtection.Strings.Get(172778));

                    sockets[index].Bind(ipEndPoint);
                }
                // Skip addresses that are not available
                catch (SocketException e) when (e.ErrorCode == 10049)
                {
                    // Error 10049 is the Winsock code for an address that cannot be assigned, so
                    // such an address is skipped without logging.
                    continue;
                }
                catch (Exception e)
                {
                    // Any other bind failure is logged, and that address is skipped as well.
                    Logger.Log(e, Logger.Level.Error, StringProtection.Strings.Get(172778));
                    continue;
                }

                sockets[index].EnableBroadcast = true;
                // In non-blocking mode ReceiveFrom throws error 10035 once the queue is empty
                // instead of waiting, and that exception is what ends the receive loop below.
                sockets[index].Blocking = false;

                Logger.LogTrace(StringProtection.Strings.Get(173186), StringProtection.Strings.Get(172778));

                IPEndPoint targetEndPoint = new IPEndPoint(ip.Equals(IPAddress.Loopback) ? IPAddress.Loopback : IPAddress.Broadcast, 5009);
                sockets[index].SendTo(key, targetEndPoint);

                index++;
            }

            // Servers have this half second to answer, because the reads below never wait and a
            // reply that arrives later is not seen.
            Thread.Sleep(500);

            List<ConnectionInfo> ipEndPointList = new List<ConnectionInfo>();
            // One 3000-byte buffer is reused for every datagram, and each reply is fully processed
            // before the next read overwrites it.
            byte[] buffer = new byte[3000];
            foreach (Socket socket in sockets)
            {
                if (socket == null)
                {
                    continue;
                }

                try
                {
                    // The starting value only gives ReceiveFrom an endpoint of the right type, and
                    // each call replaces it with the sender's address.
                    EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 5009);
                    Logger.LogTrace(StringProtection.Strings.Get(173218), StringProtection.Strings.Get(172778));

                    int ret;
                    // Datagrams are read until an empty one arrives or the socket reports through
                    // an exception that no more data is queued.
                    while ((ret = socket.ReceiveFrom(buffer, ref remoteEP)) != 0)
                    {
                        Logger.LogTrace(string.Format(StringProtection.Strings.Get(173268), ret), StringProtection.Strings.Get(172778));

                        // More than five bytes are needed: four key bytes, the byte at index 4,
                        // and at least one byte of name text.
                        if (ret > 5)
                        {
                            // This byte holds the running sum of all received bytes and wraps at
                            // 256.
                            byte nonZeroCount = 0;

                            for (int i = 0; i < ret; i++)
                            {
                                // Byte arithmetic wraps, so bytes totalling 512 leave 0 and pass,
                                // while a total of 513 leaves 1 and the reply is dropped.
                                nonZeroCount += buffer[i];
                            }

                            // The first four bytes are compared as one UInt32, so they must match
                            // the key byte for byte in the same order.
                            if (nonZeroCount == 0 && BitConverter.ToUInt32(key, 0) == BitConverter.ToUInt32(buffer, 0))
                            {
                                // Name text starts after byte 4 and holds server names separated
                                // by '^', so "A^B" yields two entries with the same sender
                                // address.
                                string[] nameArray = Encoding.UTF8.GetString(buffer, 5, ret - 5).Split('^');
                                if (nameArray.Length > 0)
                                {
                                    foreach (string name in nameArray)
                                    {
                                        Logger.LogTrace(string.Format(StringProtection.Strings.Get(173304), name), StringProtection.Strings.Get(172778));

                                        ConnectionInfo item = new ConnectionInfo();
                                        IPAddress ipAddress = ((IPEndPoint)remoteEP).Address;

                                        // A sender address that is one of this machine's own
                                        // addresses means the server runs locally, so it is stored
                                        // as loopback with the local host name.
                                        if (ipList.Contains(ipAddress))
                                        {
                                            Logger.LogTrace(
                                                StringProtection.Strings.Get(173396), 
                                                StringProtection.Strings.Get(172778));

                                            ipAddress = IPAddress.Loopback;
                                            item.Name = PMConstants.LocalhostName;
                                        }

                                        item.IpAddress = ipAddress.ToString();
                                        item.ServerName = name;
                                        // Duplicates from several sockets or repeated replies are
                                        // dropped by ConnectionInfo equality.
                                        if (!ipEndPointList.Contains(item))
                                        {
                                            Logger.LogDebug(string.Format(StringProtection.Strings.Get(173434), item.ServerName), StringProtection.Strings.Get(172778));
                                            ipEndPointList.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (SocketException e) when (e.ErrorCode == 10035 || e.ErrorCode == 10054)
                {
                    // 10035 indicates no more data, 10054 client disconnect in middle of server sending us name.
                }
                catch (Exception e)
                {
                    Logger.Log(e, Logger.Level.Error, StringProtection.Strings.Get(172778));
                }
            }

            // The list is empty when nothing valid replied, and entries are ordered by socket
            // first, then by arrival.
            return ipEndPointList;
        }
    }
}
