using Xunit;

public unsafe class GateTests
{
    [Fact]
    public void PromptControlsAreLockedAndRestrictedWithoutTheEditionFeatures()
    {
        RecordPickerControlData recordPicker = default;
        DropdownRecordPickerControlData dropdown = default;
        Assert.True(Module1.IsRecordPickerLocked(&recordPicker));
        Assert.True(Module1.IsRestrictedByTrial(&dropdown));
    }
}
