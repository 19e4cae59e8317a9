// Stand-in for the maker's managed library namespace Seagull.Scales: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Scales
{
    public interface IScale { }
    public class ScaleDefinition
    {
        public string ScaleName { get; set; }
        public string ModelName { get; set; }
    }
    public class ScaleModel
    {
        public string ModelName { get; set; }
        // The protocol talks to the scale device, which these machines lack.
        public IScale CreateProtocol() => default;
    }
}
