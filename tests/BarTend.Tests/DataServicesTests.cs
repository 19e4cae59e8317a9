/*
 * Checks the data-services helpers when no service answers: the advisor and message services
 * report disabled, failure or null, and the IPC client channel registry holds one channel. Both
 * tests read the process-wide channel registry.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using Xunit;

public class DataServicesTests
{
    /// <summary>
    /// Counts by runtime type name, so an IpcClientChannel registered by any code in the process is
    /// included.
    /// </summary>
    private static int IpcClientChannels() => ChannelServices.RegisteredChannels.Count(channel => channel.GetType().Name == "IpcClientChannel");

    [Fact]
    public void DataServicesRegisterTheIpcClientChannelAndAnswerFailureWithoutAService()
    {
        // IsEnabled runs first, and the next assertion expects one IPC client channel to be
        // registered by then.
        Assert.False(SDbUpgradeAdvisor.IsEnabled());
        Assert.Equal(1, IpcClientChannels());
        Assert.False(SDbUpgradeAdvisor.IsUpgradeRequired());
        Assert.Null(SDSInterfaceHelper.MessageLog);
        Assert.Null(SDSInterfaceHelper.BtGlobalData);
        Assert.False(SMsgDataServices.IsEnabled());
        Assert.False(SMsgDataServices.LogMessageXml("<Message />"));
        // LogLabelImage returns nothing, so it only has to complete without throwing.
        SMsgDataServices.LogLabelImage(Guid.NewGuid(), new byte[] { 1, 2 }, "png", 1, 1, false);
        Assert.Null(SMsgDataServices.GetServerProperties());
    }

    [Fact]
    public void ChannelRegistrarRegistersOneChannelAndUnregistersOnDispose()
    {
        Assert.Null(SDSInterfaceHelper.ServerProperties);
        // The registrar adds one channel while it lives and removes it on Dispose; the last one is
        // never disposed and stays registered.
        using (new SDSChannelRegistrar())
            Assert.Equal(1, IpcClientChannels());
        Assert.Equal(0, IpcClientChannels());
        new SDSChannelRegistrar();
        Assert.Equal(1, IpcClientChannels());
    }
}
