/*
 * Starts the forecast API program and an ALLALIOService WCF host in a second AppDomain, so the
 * service reads its settings from a generated config file. The test domain then calls the service
 * over BasicHttpBinding. The fixture writes a CSV of forecast rows and a config naming the API
 * address and the accepted credentials. Runner starts the API on a background thread, waits until
 * its port accepts connections, then opens the host. The tests check which rows the service picks,
 * and that refused credentials and a key with no rows reach the client as faults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Xunit;

namespace DalveVex.Tests
{
    // Runs the forecast API stand-in and the service in an AppDomain whose config file holds the
    // settings (ForecastApiBaseAddress, and the credentials the stand-in accepts).
    public class ServiceFixture : IDisposable
    {
        public readonly IQBLCService Client;
        private readonly ChannelFactory<IQBLCService> factory;

        public ServiceFixture()
        {
            // Both ports come from the OS and are released before use, so the API and the service
            // can bind them.
            int apiPort = FreePort(), servicePort = FreePort();
            string folder = Path.Combine(Path.GetTempPath(), "DalveVexTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string data = Path.Combine(folder, "forecasts.csv"), config = Path.Combine(folder, "service.config");
            // The 55344 rows are out of date order and include yesterday; the tests expect today's
            // first number (25) as min and tomorrow's second (44) as max, with the other dates
            // ignored.
            File.WriteAllLines(data, new[]
            {
                "10001," + Day(0) + ",10,20",
                "55344," + Day(2) + ",31,48",
                "55344," + Day(1) + ",28,44",
                "55344," + Day(0) + ",25,40",
                "55344," + Day(-1) + ",1,2",
            });
            File.WriteAllText(config, "<configuration><appSettings>"
                + "<add key='ForecastApiBaseAddress' value='http://127.0.0.1:" + apiPort + "/forecasts/'/>"
                + "<add key='ClientId' value='id'/><add key='ClientSecret' value='secret'/>"
                + "</appSettings></configuration>");
            // The service must read this config file, so it runs in a domain created with it that
            // shares this base directory to load the test assemblies.
            var domain = AppDomain.CreateDomain("service", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            // Runner derives from MarshalByRefObject, so this returns a proxy and Start runs
            // inside the new domain.
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            string address = "http://127.0.0.1:" + servicePort + "/ALLALIOService";
            runner.Start(apiPort, data, address);
            factory = new ChannelFactory<IQBLCService>(new BasicHttpBinding(), address);
            Client = factory.CreateChannel();
        }

        /// <summary>
        /// Dates are yyyy-MM-dd relative to today, so the rows stay current whenever the tests run.
        /// </summary>
        public static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

        private static int FreePort()
        {
            // Port 0 lets the OS choose a free port, read back from the bound endpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Abort closes the channel factory at once rather than gracefully.
        /// </summary>
        public void Dispose() => factory.Abort();

        public class Runner : MarshalByRefObject
        {
            private ServiceHost host;

            public void Start(int apiPort, string data, string address)
            {
                // A background thread won't keep the process alive after the tests finish.
                new Thread(() => ForecastApi.Program.Main(new[] { apiPort.ToString(), data })) { IsBackground = true }.Start();
                // Polls every 50 ms until the API accepts a TCP connection; on the 101st failure
                // the filter no longer matches and the SocketException fails the fixture.
                for (int tries = 0; ; tries++)
                {
                    try { new TcpClient("127.0.0.1", apiPort).Close(); break; }
                    catch (SocketException) when (tries < 100) { Thread.Sleep(50); }
                }
                host = new ServiceHost(typeof(ALLALIOService), new Uri(address));
                // The empty relative address puts the endpoint at the base address the client
                // uses.
                host.AddServiceEndpoint(typeof(IQBLCService), new BasicHttpBinding(), "");
                host.Open();
            }
        }
    }

    public class ALLALIOServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly IQBLCService client;

        public ALLALIOServiceTests(ServiceFixture fixture) => client = fixture.Client;

        [Fact]
        public void GetData_ReturnsTodaysMinAndTomorrowsMaxWithTheirDates()
        {
            // Only today's and tomorrow's 55344 rows count: min 25 from today, max 44 from
            // tomorrow, each returned with its date.
            Dictionary<string, string> data = client.GetData("55344", "id", "secret");

            Assert.Equal("25", data["minTemp"]);
            Assert.Equal("44", data["maxTemp"]);
            Assert.Equal(DateTime.Today, DateTime.Parse(data["todaysDate"], CultureInfo.InvariantCulture).Date);
            Assert.Equal(DateTime.Today.AddDays(1), DateTime.Parse(data["oneDayAfterDate"], CultureInfo.InvariantCulture).Date);
        }

        [Fact]
        public void GetData_RefusedCredentialsReachTheClientAsAFault()
        {
            // ThrowsAny also accepts derived FaultException<T> types.
            Assert.ThrowsAny<FaultException>(() => client.GetData("55344", "id", "wrong"));
        }

        [Fact]
        public void GetData_ResponseWithoutPeriodsFails()
        {
            // The data file has no rows for 99999, so the response carries no periods.
            Assert.ThrowsAny<FaultException>(() => client.GetData("99999", "id", "secret"));
        }
    }
}
