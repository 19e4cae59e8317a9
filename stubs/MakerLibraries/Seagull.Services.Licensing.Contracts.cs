// Stand-in for the maker's managed library namespace Seagull.Services.Licensing.Contracts: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Services.Licensing.Contracts
{
    public class EncryptionKey { }
}
