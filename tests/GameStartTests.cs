/*
 * Starts the game to check which call plays. Fresh saves show the entry panel, and accepting it
 * types the intro call. A restart that keeps the saves plays the welcome-back call without the
 * panel.
 */
using Xunit;

public class GameStartTests
{
	[Fact]
	public void FirstStartRingsTheIntroCallWhichTypesItsFirstMessageWhenAccepted()
	{
		TestGame.Start();
		Assert.NotNull(Program.FindActive("PnlEntry"));

		TestGame.Click("BtnEntry");
		Program.Wait(3);

		Assert.Null(Program.FindActive("PnlEntry"));
		Assert.Equal("DLG_INTRO_MSG_1", TestGame.Text("TxtBody"));
	}

	[Fact]
	public void SecondStartOnTheSameSavesPlaysTheWelcomeBackCall()
	{
		TestGame.Start();
		TestGame.Start(clearSaves: false);
		Program.Wait(3);

		Assert.Null(Program.FindActive("PnlEntry"));
		Assert.Equal("DLG_WELCOME_BACK_MSG_1", TestGame.Text("TxtBody"));
	}
}
