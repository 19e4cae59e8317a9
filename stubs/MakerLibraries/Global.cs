// Stand-in for the maker's managed types that 001 names from the global namespace: plain shapes of what 001 calls.
public class TrialFeaturesManager
{
    public enum FeatureId { Connections_All, DatafileReadOnly }
}
