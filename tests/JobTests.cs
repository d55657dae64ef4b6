/*
 * Runs the built game as a separate dotnet process for each test. Each test writes a command
 * script to the game's standard input and closes it, so the game's read loop ends. It then checks
 * the printed lines. The tests share no state, because each one starts a fresh scene.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests
{
	static string Play(string commands)
	{
		// Expects Example.dll next to the test assembly. Reading all of standard output blocks
		// until the game prints "quit" and exits.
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
		// The first "show" gives True right after the shot, and the second comes 5 frames (0.1 s)
		// later and gives False.
		Assert.Matches("renderer True\nfireglow .* renderer False", output);
	}

	[Fact]
	public void FireDuringReloadDoesNothing()
	{
		Assert.Single(Regex.Matches(Play("fire\nwait 0.5\nfire\n"), "sound shot at"));
	}

	[Fact]
	public void ShootingTheSignStartsTheRound()
	{
		string output = Play("fire\nwait 1.1\nshow point_1\nshow starter\n");
		Assert.Matches("point_1 .* active True", output);
		Assert.Contains("starter position (0.00, -1.00, 5.00) angles (270.00, 0.00, 0.00)", output);
	}

	[Fact]
	public void KilledCowboysScreamBleedAndSink()
	{
		// A yaw of -30 points at the cowboy at (-5, 0, 8.66): atan2(-5, 8.66) is -30 degrees, and
		// the cowboy is 10 units away. A yaw of -60 then points at (-8.66, 5), where the runner
		// stops.
		string output = Play("look 0 -30\nwait 1\nfire\nwait 0.5\nshow Blood_Around(Clone)\nlook 0 -60\nwait 1\nfire\nwait 7\nshow cowboy\n");
		Assert.Equal(2, Regex.Matches(output, "cowboy animation dead").Count);
		Assert.Matches(@"sound scream(_2|_3)? at \(-5.00, 0.00, 8.66\)", output);
		Assert.Contains("Blood_Around(Clone) position (-5.00, 0.00, 8.66)", output);
		Assert.Contains("cowboy position (-5.00, -5.00, 8.66)", output);
		Assert.DoesNotContain("renderer False", output);
	}

	[Fact]
	public void DeadCowboyCannotBeHitTwice()
	{
		string output = Play("look 0 -30\nwait 1\nfire\nwait 1\nfire\n");
		Assert.Equal(2, Regex.Matches(output, "sound shot at").Count);
		Assert.Single(Regex.Matches(output, "animation dead"));
	}

	[Fact]
	public void FiveKillsRideToTheNextCheckpoint()
	{
		// The five yaws match the five spots around checkpoint 1, e.g. atan2(8.66, 5) = 60 and
		// atan2(10, 0) = 90 degrees, one shot each.
		string output = Play(string.Concat(new[] { -60, -30, 30, 60, 90 }.Select(yaw => $"look 0 {yaw}\nwait 1\nfire\n")) + "wait 11\nshow Player\nshow point_2\n");
		Assert.Contains("Player position (0.00, 0.00, 20.00)", output);
		Assert.Matches("point_2 .* active True", output);
	}

	[Fact]
	public void EscapeQuits()
	{
		string output = Play("esc\nshow Player\n");
		Assert.Contains("quit", output);
		Assert.DoesNotContain("Player", output);
	}

	[Fact]
	public void BulletPlaysItsShotAndIsGoneOnArrival()
	{
		string output = Play("wait 0.3\nshow bullet\n");
		Assert.Contains("sound shot2 at (10.00, 1.00, 20.00)", output);
		Assert.DoesNotContain("bullet", output);
	}

	[Fact]
	public void BillboardsFaceThePlayerAndCowboysTurnFromIt()
	{
		string output = Play("show billboard\nshow cowboy\n");
		// From (10, 0, 10) the player is in direction (-10, -10), and atan2(-10, -10) = -135
		// degrees, printed as 225. From the cowboy, the player is at atan2(5, -8.66) = 150
		// degrees, so 330 faces directly away.
		Assert.Contains("billboard position (10.00, 0.00, 10.00) angles (0.00, 225.00, 0.00)", output);
		Assert.Contains("cowboy position (-5.00, 0.00, 8.66) angles (0.00, 330.00, 0.00)", output);
	}

	[Fact]
	public void TumbleweedRollsBackSpinning()
	{
		Assert.Contains("tumbleweed position (-5.00, 0.00, 30.00) angles (0.00, 0.00, 200.00)", Play("wait 4\nshow tumbleweed\n"));
	}

	[Fact]
	public void GunEasesAfterTheHead()
	{
		// After 2 seconds the gun's angles have settled on the head's 20 pitch and 30 yaw, while
		// its position stays at the origin.
		Assert.Contains("bluetest position (0.00, 0.00, 0.00) angles (20.00, 30.00, 0.00)", Play("look 20 30\nwait 2\nshow bluetest\n"));
	}
}
