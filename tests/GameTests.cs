using System;
using System.IO;
using Xunit;

public class GameTests {
	[Fact]
	public void Basket () {
		var output = new StringWriter ();
		Console.SetOut (output);
		Program.Main (new[] { "12" });
		Assert.Contains ("12: Score : 1", output.ToString ());
	}
}
