using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashFillsTheBarAndOpensTheMainMenu ()
	{
		Load ("splash");
		float start = Get<UnityEngine.UI.Image> ("carImage").rectTransform.anchoredPosition.x;
		Run ("wait 0.04");
		Assert.InRange (Fill ("loadingBarFG"), 0.1f, 0.88f);
		Assert.True (Get<UnityEngine.UI.Image> ("carImage").rectTransform.anchoredPosition.x > start);
		Run ("wait 0.2");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
