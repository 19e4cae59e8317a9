namespace LabelConnector
{
    public class clsEnum
    {
        /// <summary>
        /// Setting keys; groupOrderdate holds the folder of the template XML files.
        /// </summary>
        public enum LabelConnectorConfig
        {
            groupOrderdate
        }
    }
}
