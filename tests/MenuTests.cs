/*
 * Boots the Menu scene, waits 2 s for START, then clicks each tab and checks, by the labels Host
 * shows, that only that tab's view is drawn. The START button is pressed last; the level stays
 * Menu until 2 s more have run, when it becomes PlayScene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Menu scene's tab bar and START.
public class MenuTests
{
	[Fact]
	public void TabsSwitchViewsAndStartLoadsPlayScene()
	{
		Host.Boot("Menu");
		Host.Run(2);
		Assert.True(Host.Shows("START"));
		// The fade quad's texture is made once, not each OnGUI.
		GUIStyle box = Engine.Components<MenuControllerScript>().First().upgradeButtonSkin.box;
		Texture2D quad = box.normal.background;
		Engine.Step();
		Assert.Same(quad, box.normal.background);
		// The cloth tab replaces the home view: Helmet shows and START is gone.
		Host.Click("cloth");
		Assert.True(Host.Shows("Helmet"));
		Assert.False(Host.Shows("START"));
		Host.Click("customPartTextures2");
		Assert.True(Host.Shows("Tail"));
		Host.Click("customPartTextures4");
		Assert.True(Host.Shows("Wings"));
		Host.Click("extra");
		Assert.True(Host.Shows("Extra"));
		// The extra tab hides the cloth view's parts.
		Assert.False(Host.Shows("Wings"));
		Host.Click("shop");
		Assert.True(Host.Shows("Shop"));
		Host.Click("home");
		Host.Click("START");
		Assert.Equal("Menu", Application.loadedLevelName);
		Host.Run(2);
		Assert.Equal("PlayScene", Application.loadedLevelName);
	}
}
