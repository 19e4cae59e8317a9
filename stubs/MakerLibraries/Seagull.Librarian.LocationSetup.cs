// Stand-in for the maker's managed library namespace Seagull.Librarian.LocationSetup: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Librarian.LocationSetup
{
    public class LocationManager { }
    public class LocationSetup { }
}
