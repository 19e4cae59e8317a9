using System;
using System.Net;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ServiceModel;
using System.Collections.Generic;

namespace DalveVex
{
    public class ALLALIOService : IQBLCService
    {
        /// <summary>
        /// Method to get minimum temperature for today and maximum temperature for one day after
        /// </summary>
        public Dictionary<string, string> GetData(string zipCode, string CustomerID, string ConsumerSecret)
        {
            var client = new WebClient();

            // Credentials and postal code are concatenated without URL encoding, so reserved
            // characters change the query. DownloadString throws WebException on a failed request.
            string baseAddress = System.Configuration.ConfigurationManager.AppSettings["ForecastApiBaseAddress"] ?? "https://api.aerisapi.com/forecasts/";
            string result = client.DownloadString(baseAddress + zipCode + "?from=today&to=+2day&limit=2&filter=day&client_id=" + CustomerID + "&client_secret=" + ConsumerSecret);

            string minTemp = string.Empty;
            string maxTemp = string.Empty;
            string todaysDate = string.Empty;
            string oneDayAfterDate = string.Empty;
            GetMinMaxTemp(result, ref minTemp, ref maxTemp, ref todaysDate, ref oneDayAfterDate);

            return new Dictionary<string, string>
                    {
                        { "minTemp",minTemp},
                        { "maxTemp",maxTemp},
                        { "todaysDate",todaysDate},
                        { "oneDayAfterDate",oneDayAfterDate}
                    };
        }

        /// <summary>
        /// Function to Get Min and Max temperature for today and one day after. 
        /// </summary>
        /// <param name="str">JSON data from web service is pass it to get minimum and maximum temperature</param>
        /// <param name="minTodaysTemp">Min Temperature for Current Date</param>
        /// <param name="maxDayoneTemp">Max Temperature for One day after current date</param>
        /// <param name="todaysDatestr">Today's date in string format</param>
        /// <param name="oneDayAfterstr">Date after 1 day from today</param>
        private void GetMinMaxTemp(string str, ref string minTodaysTemp, ref string maxDayoneTemp, ref string todaysDatestr, ref string oneDayAfterstr)
        {
            // Takes the first array anywhere in the document whose path contains "periods", in
            // depth-first order; First throws if the response has no such array.
            var periods = AllChildren(JObject.Parse(str)).First(c => c.Type == JTokenType.Array && c.Path.Contains("periods")).Children<JObject>();
            int i = 0;

            foreach (JObject period in periods)
            {
                JToken dateToken = period["validTime"];
                // The counter advances only on the first period, so every later period is treated
                // as the second: with more than two periods, the last one's maxTempF wins.
                if (i == 0)
                {
                    var dayOneMinTempToken = period["minTempF"];
                    // Value<string> yields the number as text with no unit conversion; a missing
                    // field throws because the indexer returns null.
                    minTodaysTemp = dayOneMinTempToken.Value<string>();
                    todaysDatestr = dateToken.Value<string>();
                    i++;
                }
                else if (i == 1)
                {
                    var dayOneMaxTempToken = period["maxTempF"];
                    maxDayoneTemp = dayOneMaxTempToken.Value<string>();
                    oneDayAfterstr = dateToken.Value<string>();
                }
            }
        }

        /// <summary>
        /// Function to find all Children for toke passed in parameter
        /// </summary>
        private static IEnumerable<JToken> AllChildren(JToken json)
        {
            // Recursion yields each token before its descendants, giving pre-order traversal.
            foreach (var c in json.Children())
            {
                yield return c;
                foreach (var cc in AllChildren(c))
                {
                    yield return cc;
                }
            }
        }
    }
}
