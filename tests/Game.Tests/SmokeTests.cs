using Xunit;

public class SmokeTests
{
	[Fact]
	public void RunStarts()
	{
		RunnerController runner = Harness.StartRun();
		Harness.Type("wait 1");
		Assert.True(StatePlayer.Distance > 5f);
	}
}
