using UnityEngine;
using Xunit;

public class GameTests
{
	static string Level => Application.loadedLevelName;

	[Fact]
	public void MainMenu()
	{
		Example.Load("menu");
		Example.Play("click 60 200");
		Assert.Equal("introAngry", Level);
		Example.Play("click 30 440");
		Assert.Equal("levels", Level);
		Example.Load("menu");
		Example.Play("click 700 370");
		Assert.Equal("scores", Level);
		Example.Play("click 320 100");
		Assert.Equal("menu", Level);
		Example.Play("click 700 440");
		Assert.True(Application.quit);
	}
}
