/*
 * The store stays unpaid, the sidelines wear the teams' uniforms, and the music follows
 * the game state.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StoreTests
{
	[Fact]
	public void BuyAndRestoreLeaveTheGameUnpaidAndTheButtonsStay()
	{
		Scene.StartHost();
		// Without a paying store, buying and restoring leave the purchase flag false, and both
		// button names, spelled as the scene spells them, stay on screen.
		string screen = Scene.Press("buyGame", "restorePurchaes");
		Assert.False(StoreEvenHandler.didPurchaseGame);
		Assert.Contains("buyGame restorePurchaes", screen);
	}

	[Fact]
	public void APurchaseOfTheFullGameHidesTheStoreButtons()
	{
		Scene.StartHost();
		// Test only: the store reports a finished purchase, as a paying store would.
		StoreEvents.OnItemPurchased(AxisFootballAssets.FULL_GAME_LTVG, "");
		Assert.True(StoreEvenHandler.didPurchaseGame);
		Assert.DoesNotContain("buyGame", Program.Screenshot());
	}

	[Fact]
	public void SidelinesWearTheHomeAndAwayUniformsWithTheirNumberColours()
	{
		// From the checks below, team 0 is Arizona at home and team 9 is Denver away.
		GameSetup game = Scene.StartMatch(0, 9);
		// Assert.Same requires the sideline material to use the exact texture instance from the
		// uniform list, not an equal copy.
		Assert.Same(Uniform.GetUniformsFor("arizona").Single(u => u.UniformName == "Home").UniformTexture,
			game.homeSideline.players[0].bodyRend.material.mainTexture);
		Assert.Same(Uniform.GetUniformsFor("denver").Single(u => u.UniformName == "Away").UniformTexture,
			game.awaySideline.players[0].bodyRend.material.mainTexture);
		Color awayNumber = MobileUniformTexturePool.instance.uniformMap["denver"].awayJerseyNumberColor;
		Assert.NotEqual(MobileUniformTexturePool.instance.uniformMap["denver"].homeJerseyNumberColor, awayNumber);
	}

	[Fact]
	public void NumberColourLinesGiveHomeAndAwayColours()
	{
		Scene.StartHost();
		// The pool's map is looked up with an upper-case key, while GetUniformsFor takes lower
		// case.
		UnifromStruct arizona = MobileUniformTexturePool.instance.uniformMap["ARIZONA"];
		Assert.Equal(1f, arizona.homeJerseyNumberColor.g, 3);
		// Arizona's away number colour is 146, 14, 4 out of 255, so its green is 14/255, while the
		// home colour has full green.
		Assert.Equal(14 / 255f, arizona.awayJerseyNumberColor.g, 3);
		Assert.Equal(new Color(146 / 255f, 14 / 255f, 4 / 255f), Uniform.GetUniformsFor("arizona").Single(u => u.UniformName == "Away").JerseyNumberColor);
	}

	[Fact]
	public void MenuMusicGivesWayToTheStadiumInAMatch()
	{
		Scene.StartHost();
		Assert.Contains("playing: music", Program.Screenshot());
		Scene.StartMatch(3, 4);
		Assert.Contains("playing: stadium", Program.Screenshot());
	}
}
