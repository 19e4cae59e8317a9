using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;


namespace DalveVex
{
    /// <summary>
    /// Class to Get Temperature detail from Webservice
    /// </summary>
    [ServiceContract]
    public interface IQBLCService
    {
        /// <summary>
        /// Method to get minimum temperature for today and maximum temperature for one day after
        /// </summary>
        /// <param name="zipCode">ZipCode for the Weather</param>
        /// <param name="CustomerID">CustomerID to hit the webservice API</param>
        /// <param name="ConsumerSecret">Client Secret for webservice</param>
        [OperationContract]
        Dictionary<string,string> GetData(string zipCode, string CustomerID, string ConsumerSecret);       
    }
}
