// Stand-in for the maker's managed library namespace Seagull.Scales: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Scales
{
    public interface IScale { }
    public class ScaleDefinition { }
    public class ScaleModel { }
}
