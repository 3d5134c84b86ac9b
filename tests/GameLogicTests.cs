using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The rules GameLogic rests on, with no level.
public class GameLogicTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets fresh logic and texts.
	/// </summary>
	GameLogic logic = new GameObject ("logic").AddComponent<GameLogic> ();

	public GameLogicTests () {
		logic.numberScore = new GameObject ("NumberScore").AddComponent<GUIText> ();
		logic.numberTimer = new GameObject ("NumberTime").AddComponent<GUIText> ();
		logic.numberScore.text = "00000";
	}

	/// <summary>
	/// The text rounds to the nearest second (29.9 shows 00:30, 4.2 shows 00:04). The colour
	/// follows the exact value: 30 is green, 10 up to 29.9 is yellow, below 10 is red.
	/// </summary>
	[Theory]
	[InlineData (30f, "00:30", "RGB(41, 231, 55)")]
	[InlineData (29.9f, "00:30", "RGB(253, 223, 87)")]
	[InlineData (10f, "00:10", "RGB(253, 223, 87)")]
	[InlineData (9.9f, "00:10", "RGB(255, 0, 0)")]
	[InlineData (4.2f, "00:04", "RGB(255, 0, 0)")]
	public void ClockShowsMinutesSecondsAndColourOfItsThreshold (float secondLeft, string text, string colour) {
		logic.timerDownTime (secondLeft);
		logic.changeColorTimer (secondLeft);
		Assert.Equal (text, logic.numberTimer.text);
		Assert.Equal (colour, logic.numberTimer.material.color.ToString ());
	}

	[Fact]
	public void ScoreKeepsFiveDigits () {
		logic.numberScore.text = "00099";
		logic.addScore (1);
		Assert.Equal ("00100", logic.numberScore.text);
	}

	/// <summary>
	/// Once the counter reaches 2, another pair adds nothing; resetting it to 0 lets the next score
	/// count.
	/// </summary>
	[Fact]
	public void OneShotAddsScoreAndTimeOnce () {
		logic.addTotalTime (3);
		logic.addScore (1);
		logic.addTotalTime (3);
		logic.addScore (1);
		Assert.Equal ("00001", logic.numberScore.text);
		Assert.Equal (2, logic.isAddScoreAndTime);

		logic.isAddScoreAndTime = 0;
		logic.addScore (1);
		Assert.Equal ("00002", logic.numberScore.text);
	}
}
