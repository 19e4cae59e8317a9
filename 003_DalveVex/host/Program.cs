// Self-hosts the DalveVex WCF service (the part that IIS or a ServiceHost plays).
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;

namespace DalveVex.Host
{
    public static class Program
    {
        public static void Main()
        {
            // A missing ServiceAddress setting gives null, and the Uri constructor throws.
            var address = new Uri(ConfigurationManager.AppSettings["ServiceAddress"]);
            using (var host = new ServiceHost(typeof(ALLALIOService), address))
            {
                // The empty relative address puts the endpoint on the base address itself.
                host.AddServiceEndpoint(typeof(IQBLCService), new BasicHttpBinding(), "");
                host.Open();
                Console.WriteLine("IQBLCService listening on " + address);
                // Blocks the main thread forever so the host stays open.
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
