/*
 * Relays log messages, label images and print-job monitoring requests from native callers to a
 * server, through one static ServerStatelessConnection that every method shares. Native UTF-16
 * pointers are turned into managed strings before each call. The label-image and job-monitor calls
 * fetch the IBtPrintJob service each time, and return quietly when it is missing or any exception
 * is thrown. IsEnabled reports whether that service can be obtained at all.
 */
using System;
using System.Runtime.CompilerServices;
using Seagull.BtSystem;
using Seagull.BtSystem.Client;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

class SMsgDataServices : IDisposable
{
    static ServerStatelessConnection _ssc = new ServerStatelessConnection();

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool LogMessageXml(char* xml)
    {
        string xmlStr;
        var xmlPtr = new IntPtr(xml);
        // Reads UTF-16 characters up to the first NUL; a null pointer gives a null string.
        xmlStr = Marshal.PtrToStringUni(xmlPtr);
        return _ssc.LogMessageXml(xmlStr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool LogMessageXml(string xml)
    {
        return _ssc.LogMessageXml (xml);
    }

    public static void LogLabelImage(Guid printJobGuid, Byte[] image, string imageFormatType, int pageNumber, int labelNumber, [MarshalAs(UnmanagedType.U1)] bool labelBack)
    {
        IBtPrintJob printJobService = null;
        try
        {
            printJobService = _ssc.GetDataService_IBtPrintJob();
            if (printJobService == null)
            {
                return;
            }
            printJobService.LogLabelImage(printJobGuid, image, imageFormatType, pageNumber, labelNumber, labelBack, null);
            return;
        }
        catch (System.Exception)
        {
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsEnabled()
    {
        IBtPrintJob service= null;
        try
        {
            service = _ssc.GetDataService_IBtPrintJob();
            if (service != null)
            {
                return true;
            }
        }
        catch (System.Exception)
        {
            // Any failure to reach the service counts as disabled, the same as a null service.
            return false;
        }
        return false;
    }

    public static XmlDataService GetServerProperties()
    {
        // There is no try here, so connection errors reach the caller; only a missing service
        // gives null.
        IServerProperties sp = _ssc.GetDataService_IServerProperties();
        if (sp == null)
            return null;
        XmlDataService d = XmlDataService.Deserialize(sp.GetServiceProperties(false, 0, null));
        return d;
    }

    /// <summary>
    /// Nothing to free, because the connection is static and outlives any instance.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Hands the job to the print job service to follow; like LogLabelImage, it does nothing when
    /// the service is not there.
    /// </summary>
    public static unsafe void StartPrintJobMonitor(long originalPrintId, _GUID printJobGuid, char* printerName, char* realPrinterName, char* hostName, char* portName, char* modelName, char* printerComment, int spoolerId, _GUID formatGuid, char* formatPath, uint formatChecksum, char* dataServicesXml, [MarshalAs(UnmanagedType.U1)] bool bPrintToFile, char* printToFileFilename, [MarshalAs(UnmanagedType.U1)] bool bSendFormat)
    {
        try
        {
            IBtPrintJob printJobService = _ssc.GetDataService_IBtPrintJob();
            if (printJobService == null)
            {
                return;
            }
            // _GUID and Guid are both 16 bytes with the same layout, so the pointer cast copies
            // the value bit for bit.
            printJobService.StartPrintJobMonitor(originalPrintId, *(Guid*)&printJobGuid, NativeToString(printerName), NativeToString(realPrinterName), NativeToString(hostName), NativeToString(portName), NativeToString(modelName), NativeToString(printerComment), spoolerId, *(Guid*)&formatGuid, NativeToString(formatPath), formatChecksum, NativeToString(dataServicesXml), bPrintToFile, NativeToString(printToFileFilename), bSendFormat);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Used for every string argument of StartPrintJobMonitor; a null pointer becomes a null
    /// string.
    /// </summary>
    static unsafe string NativeToString(char* text)
    {
        return Marshal.PtrToStringUni(new IntPtr(text));
    }
}
