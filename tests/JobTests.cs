using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class JobTests
{
	static string Play(string commands)
	{
		Process game = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.Write(commands);
		game.StandardInput.Close();
		return game.StandardOutput.ReadToEnd();
	}

	[Fact]
	public void FireShootsAndHidesTheGlowATenthOfASecondLater()
	{
		string output = Play("fire\nshow fireglow\nwait 0.1\nshow fireglow\n");
		Assert.Contains("sound shot at", output);
		Assert.Matches("renderer True\nfireglow .* renderer False", output);
	}
}
