/*
 * Static members, so the whole process shares one untyped sales order list and the stamp and shift
 * values.
 */
using System.Collections;

namespace LabelConnector
{
    public class ModGlobal
    {
        public static ArrayList salesorder = new ArrayList();
        public static string DataStamp { get; set; }
        public static string TimeStamp { get; set; }
        public static double DateShift { get; set; }
    }
}
