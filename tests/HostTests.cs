/*
 * The host builds the scenes, runs the frames and works the on-screen buttons.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class HostTests
{
	[Fact]
	public void StartShowsTheTitleMenuAndItsButtonsMoveThePanels()
	{
		Scene.StartHost();
		Assert.Equal("Title Screen", Application.loadedLevelName);
		string screen = Program.Screenshot();
		Assert.Contains("ShowQuickMatchTypes", screen);
		Assert.DoesNotContain("Hover0", screen);

		screen = Scene.Press("ShowQuickMatchTypes");
		Assert.Contains("PlayPlayerVsAI", screen);
		Assert.DoesNotContain("ShowCredits", screen);
	}
}
