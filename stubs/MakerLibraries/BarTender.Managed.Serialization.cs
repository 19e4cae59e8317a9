// Stand-in for the maker's managed library namespace BarTender.Managed.Serialization: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.Serialization
{
    public class SerializationForm
    {
        public static BarTender.Managed.Serialization.SerializationForm FirstSerializationForm { get; set; }
    }
    public class VerifierDriverPerDocUI { }
}
