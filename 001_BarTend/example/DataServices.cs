using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;

static partial class Program
{
    // Data services. dataservices <messageXml> <labelImageFile>: logs the message and the label image through the
    // data service, and asks whether the service is enabled and a database upgrade is due.
    static unsafe void DataServices(string[] args)
    {
        fixed (char* xml = args[0])
        {
            Console.WriteLine($"message logged: {SMsgDataServices.LogMessageXml(xml)}");
        }
        SMsgDataServices.LogLabelImage(Guid.NewGuid(), File.ReadAllBytes(args[1]), Path.GetExtension(args[1]).TrimStart('.'), 1, 1, false);
        Console.WriteLine($"label image handed on, print-job service enabled: {SMsgDataServices.IsEnabled()}, server properties: {SMsgDataServices.GetServerProperties()?.ToString() ?? "none"}");
        Console.WriteLine($"upgrade advisor enabled: {SDbUpgradeAdvisor.IsEnabled()}, upgrade required: {SDbUpgradeAdvisor.IsUpgradeRequired()}");
        Console.WriteLine("channels: " + string.Join(", ", ChannelServices.RegisteredChannels.Select(channel => channel.GetType().Name)));
    }
}
