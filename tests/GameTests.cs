using Xunit;

public class GameTests {
	[Fact]
	public void Basket () {
		Program.Start ();
		Assert.StartsWith ("Score : 1", Program.Play ("12"));
	}
}
