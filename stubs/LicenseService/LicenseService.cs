// Stand-in for the licence/usage web service of the label program (the client that the web reference
// LabelConnector.WebReference generates; WebReference/Reference.cs holds its data classes). The service
// cannot be had: this client refuses every call, as the service does when it is unreachable.
using System.Net;

namespace LabelConnector.WebReference
{
    public class LicenseService
    {
        public void InsertCustomers(string email, string encryptedEmail, string product, int printLabelCount, string printTemplateName, string printerName, string dimension, string printerModel)
        {
            throw new WebException("The licence service refuses every call.", WebExceptionStatus.ConnectFailure);
        }
    }
}
