/*
 * Appends one line of text to a per-day log file under the user's roaming application data folder,
 * creating the log folder first if it is missing.
 */
using System;

namespace LabelConnector
{
    public class QBHelper
    {
        public QBHelper()
        {

        }
        public static void WriteLog(string pstrLogingText)
        {
            //Check if the log folder does not exist then create it.
            if (!System.IO.Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%" + @"\" + "QuickBooks Label Connector" + @"\Log")))
            {
                System.IO.Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%" + @"\" + "QuickBooks Label Connector" + @"\Log"));
            }

            // The current date in month_day_year form is part of the name, so each calendar day
            // gets its own file.
            string lobj_strFileName = Environment.ExpandEnvironmentVariables("%appdata%" + @"\" + "QuickBooks Label Connector/Log/LabelConnectorLog_" + DateTime.Now.ToString("MM_dd_yyyy") + ".txt");
            // Passing true opens the file for appending, creating it if absent.
            System.IO.StreamWriter file = new System.IO.StreamWriter(lobj_strFileName, true);
            file.WriteLine(pstrLogingText);
            file.Close();

        }
    }

}
