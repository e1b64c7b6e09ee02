using MelteVan;
using Xunit;

public class UtilitiesTests
{
    [Fact]
    public void CallSystemCmdGivesSuccessOrTheCommandsExitCode()
    {
        Utilities utilities = new Utilities();

        Assert.Equal(State.Success, utilities.CallSystemCmd("true"));
        Assert.Equal((State)3, utilities.CallSystemCmd("exit 3"));
        utilities.Dispose();
    }
}
