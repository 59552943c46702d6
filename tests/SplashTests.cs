/*
 * The splash fades its texts in and out, then asks for the title screen by itself.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SplashTests
{
	[Fact]
	public void SplashLoadsTheTitleScreenAfterItsFade()
	{
		Scene.Fresh();
		string loaded = null;
		Engine.sceneLoader = s => loaded = s;
		SplashScript splash = Scene.Make("Splash").AddComponent<SplashScript>();
		splash.title = Scene.Make("Title");
		splash.title.AddComponent<UILabel>();
		splash.altText = Scene.Make("AltText");
		splash.altText.AddComponent<UILabel>();
		Engine.EndScene();

		Scene.Run(2f);
		Assert.Null(loaded);
		Assert.Equal(1f, splash.title.GetComponent<UILabel>().alpha, 2);

		Scene.Run(2.5f);
		Assert.Equal("Title Screen", loaded);
	}
}
