// Stand-in for the forecast web API that 003_DalveVex's ALLALIOService calls: a small HTTP server on
// 127.0.0.1 that answers GET /forecasts/{zip}?from=..&to=..&limit=..&client_id=..&client_secret=..
// from a data file (CSV, one row a zip code and day: zip,date,minTempF,maxTempF; the date as
// yyyy-MM-dd, "today" or "+Nday").
// Usage: ForecastApi <port> <data file>
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ForecastApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Forecast API stand-in listening on http://127.0.0.1:" + args[0] + "/forecasts/");
            while (true)
            {
                var context = listener.GetContext();
                int status = 200;
                JObject body;
                try
                {
                    body = Answer(context.Request, File.ReadAllLines(args[1]), ref status);
                }
                catch (Exception ex)
                {
                    status = 400;
                    body = Error("invalid_request", ex.Message);
                }
                var bytes = Encoding.UTF8.GetBytes(body.ToString());
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public static JObject Answer(HttpListenerRequest request, string[] rows, ref int status)
        {
            var query = request.QueryString;
            if (query["client_id"] != ConfigurationManager.AppSettings["ClientId"] || query["client_secret"] != ConfigurationManager.AppSettings["ClientSecret"])
            {
                status = 401;
                return Error("invalid_client", "The client provided is invalid.");
            }
            var segments = request.Url.AbsolutePath.Trim('/').Split('/');
            if (segments.Length != 2 || segments[0] != "forecasts")
            {
                status = 404;
                return Error("invalid_location", "Unknown endpoint.");
            }
            DateTime from = ParseDay(query["from"] ?? "today", DateTime.Today);
            DateTime to = ParseDay(query["to"] ?? "+7day", from);
            int limit = int.Parse(query["limit"] ?? "7");
            var periods = rows.Select(r => r.Split(','))
                .Where(c => c.Length == 4 && c[0].Trim() == segments[1])
                .Select(c => new { Day = ParseDay(c[1], DateTime.Today), Min = int.Parse(c[2]), Max = int.Parse(c[3]) })
                .Where(p => p.Day >= from && p.Day <= to)
                .OrderBy(p => p.Day).Take(limit)
                .Select(p => new JObject { ["validTime"] = p.Day.ToString("yyyy-MM-dd'T'07:00:00zzz"), ["minTempF"] = p.Min, ["maxTempF"] = p.Max })
                .ToList();
            if (periods.Count == 0)
            {
                return new JObject { ["success"] = true, ["error"] = new JObject { ["code"] = "warn_no_data", ["description"] = "No data for the location and dates." }, ["response"] = new JArray() };
            }
            return new JObject
            {
                ["success"] = true,
                ["error"] = null,
                ["response"] = new JArray(new JObject { ["loc"] = new JObject { ["zip"] = segments[1] }, ["interval"] = query["filter"] ?? "day", ["periods"] = new JArray(periods) })
            };
        }

        // "today", "yyyy-MM-dd" or "+Nday" (an unencoded '+' arrives as a space).
        private static DateTime ParseDay(string value, DateTime relativeTo)
        {
            value = value.Trim();
            if (value == "today")
            {
                return DateTime.Today;
            }
            if (value.EndsWith("day"))
            {
                return relativeTo.AddDays(int.Parse(value.Substring(0, value.Length - 3).TrimStart('+')));
            }
            return DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static JObject Error(string code, string description)
        {
            return new JObject { ["success"] = false, ["error"] = new JObject { ["code"] = code, ["description"] = description }, ["response"] = new JArray() };
        }
    }
}
