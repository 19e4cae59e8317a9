namespace LabelConnector
{
    /// <summary>
    /// The signed-in user's mail address, plain and encrypted, shared across the whole process.
    /// </summary>
    public static class Globalvariables
    {
        public static string LoginMailID { get; set; } = string.Empty;
        public static string EncryptLoginMailID { get; set; } = string.Empty;
    }
}
