using System;
using System.Net.Sockets;
using LorroMex.Web.Mail;

namespace LorroMex.Web
{
    public class FmWebConnectionTest
    {
        /// <summary>
        /// Tries for one second to open a TCP connection to the "host:port" of the setting
        /// ConnectionTest; false on any failure.
        /// </summary>
        public static bool HasConnection()
        {
            try
            {
                var hostPort = MobErrCred.Setting("ConnectionTest").Split(':');
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(hostPort[0], int.Parse(hostPort[1])).Wait(1000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
