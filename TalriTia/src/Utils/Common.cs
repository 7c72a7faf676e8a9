/*
 * Static network helpers for this machine: the machine name, whether a network is up, the external
 * IP from an HTTP service chosen by RunningEnvironment, and the local IPv4 and MAC address. The
 * last two are taken from the first adapter that is up and is not loopback, in the order the OS
 * lists adapters.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using TalriTia.Global;

namespace TalriTia.Utils
{
    public enum IpType
    {
        LocalFirstIp    // 사용 중인 네트워크 카드의 첫번째 IPv4 주소
    }

    public static class Common
    {
        /// <summary>
        /// 외부 IP 확인 주소 (DEV 는 이 PC의 센터 서버)
        /// </summary>
        private static string ExternalIpUrl
        {
            get
            {
                // Only DEV is handled differently; BETA and REAL share the public service.
                switch (Config.Instance.RunningEnvironment)
                {
                    case RunningEnvironment.DEV:
                        return "http://localhost:8081/ip";
                    default:
                        return "https://api.ipify.org";
                }
            }
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        public static bool IsInternetConnected()
        {
            // Reports only that some network interface is up, not that the internet can be
            // reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// 외부 IP, 실패 시 빈 문자열
        /// </summary>
        public static string GetExternalIpAddress()
        {
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    // Blocks for at most 5 seconds. Trim removes the line break some services
                    // append.
                    return client.GetStringAsync(ExternalIpUrl).GetAwaiter().GetResult().Trim();
                }
            }
            catch (Exception)
            {
                // Any failure, including a timeout, gives an empty string.
                return string.Empty;
            }
        }

        public static string GetLocalIpAddress(IpType ipType)
        {
            // The first IPv4 address across all active adapters; with none, an empty string.
            return GetActiveInterfaces()
                .SelectMany(x => x.GetIPProperties().UnicastAddresses)
                .Where(x => x.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(x => x.Address.ToString())
                .FirstOrDefault() ?? string.Empty;
        }

        public static string GetMacAddress()
        {
            // Skips adapters whose physical address is empty; the result is hex digits with no
            // separators.
            return GetActiveInterfaces()
                .Select(x => x.GetPhysicalAddress().ToString())
                .FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        /// <summary>
        /// 연결된(Up) 네트워크 카드, 루프백 제외
        /// </summary>
        private static NetworkInterface[] GetActiveInterfaces()
        {
            // Only adapters that are Up count; loopback is excluded.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .ToArray();
        }
    }
}
