using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game played from the start through the example's levels and commands, then the branches it rests on.
public class GameTests : IDisposable {

	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own empty folder for the
	/// best-result file.
	/// </summary>
	string folder = Directory.CreateTempSubdirectory ().FullName;

	GameLogic logic { get { return Program.Find<GameLogic> (); } }

	public GameTests () {
		UnityPlayerActivity.bestResultPath = Path.Combine (folder, "bestResult.txt");
		UnityPlayerActivity.postedScores.Clear ();
		UnityPlayerActivity.SDK_INT = 19;
		UnityPlayerActivity.samsung = false;
		Environment.SetEnvironmentVariable ("LANG", "en_US.UTF-8");
		QualitySettings.antiAliasing = 0;
		Screen.width = 640;
		Screen.height = 960;
		Program.Start ();
	}

	public void Dispose () {
		Directory.Delete (folder, true);
	}

	/// <summary>
	/// Runs the commands in order and returns only the screen after the last one, so checks see
	/// that final state.
	/// </summary>
	string Run (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
		return Program.Show ();
	}

	/// <summary>
	/// The loading bar is drawn at full height 225, while its group is 168.8, three quarters of it.
	/// Back there closes the activity. A fresh start then reaches the game within one second, and
	/// the loading scene is gone.
	/// </summary>
	[Fact]
	public void LoadingScreenFillsTheBarThenShowsTheGame () {
		Screen.width = 320;
		Screen.height = 480;
		Program.Start ();
		string screen = Run ("back");
		Assert.Contains ("texture backgroundScreen backgroundScreen at (0, 0, 320, 480)", screen);
		Assert.Contains ("gui texture (100, 160, 141.5, 225) progressBarEmpty", screen);
		Assert.Contains ("gui group (100, 160, 141.5, 168.8)", screen);
		Assert.Contains ("activity closed", screen);

		Program.Start ();
		Run ("wait 1");
		Assert.NotNull (logic);
		Assert.Null (Program.Find<LoadingScene> ());
	}

	/// <summary>
	/// The clock shows 00:44 after one second, turns yellow 15 seconds later at 00:29, and red 20
	/// seconds after that at 00:09. The defaults here (SDK 19, no Samsung) give anti-aliasing 2.
	/// </summary>
	[Fact]
	public void GameStartsWithScoreClockMusicAndScaledGui () {
		Screen.width = 320;
		Screen.height = 480;
		Program.Start ();
		string screen = Run ("wait 1");
		Assert.Contains ("text NumberScore \"00000\"", screen);
		Assert.Contains ("text NumberTime \"00:44\" RGB(41, 231, 55) size 20 at (210.00, 455.00", screen);
		Assert.Contains ("texture bg_score bg_score at (0, 430, 320, 50)", screen);
		Assert.Contains ("playing Main Camera.mainBgMusic", screen);
		Assert.Contains ("gui button (252.5, 10, 60.5, 37.5) default bgPause_normal", screen);
		Assert.Contains ("anti-aliasing 2", screen);
		Assert.Contains ("text NumberTime \"00:29\" RGB(253, 223, 87)", Run ("wait 15"));
		Assert.Contains ("text NumberTime \"00:09\" RGB(255, 0, 0)", Run ("wait 20"));
	}

	/// <summary>
	/// SDK 15 is the lowest that turns anti-aliasing on, and a Samsung phone keeps it off even at
	/// SDK 19.
	/// </summary>
	[Theory]
	[InlineData (15, false, 2)]
	[InlineData (14, false, 0)]
	[InlineData (19, true, 0)]
	public void AntiAliasingNeedsSdk15AndNoSamsung (int sdk, bool samsung, int antiAliasing) {
		UnityPlayerActivity.SDK_INT = sdk;
		UnityPlayerActivity.samsung = samsung;
		Run ("wait 1");
		Assert.Equal (antiAliasing, QualitySettings.antiAliasing);
	}

	/// <summary>
	/// The puck's forward speed is expected as 170 times 0.02, that is 3.4. After 1.6 seconds a new
	/// puck must stand at (2.13, 0, -2), with camera and goalkeeper back in line. Carriage returns
	/// are stripped so the line check also holds with Windows line ends.
	/// </summary>
	[Fact]
	public void FlickPushesThePuckAndANewShotFollows () {
		Run ("wait 1");
		GameObject puck = logic.washer;
		string screen = Run ("swipe 320 100 320 400 420 450");
		Vector3 velocity = puck.GetComponent<Rigidbody> ().velocity;
		Assert.Contains ("playing washer.soundHit", screen);
		Assert.True (velocity.x > 0 && velocity.y > 0 && velocity.z > 0);
		Assert.Equal (170 * 0.02f, velocity.z, 3);
		Assert.True (puck.transform.position.z > -2 && puck.transform.localScale.x < 1);
		Assert.True (logic.MainCamera.transform.position.z > -4);
		Assert.Matches ("blended [A-Za-z]", screen);
		Assert.InRange (logic.galkiper.transform.position.x, 2.07f, 2.2f);

		Assert.Contains ("puck (2.13, 0.00, -2.00) scale (1.00, 1.00, 1.00)\ncamera (2.13, 1.00, -4.00)\ngoalkeeper (2.13, 0.00, 2.50)", Run ("wait 1.6").Replace ("\r", ""));
		Assert.NotSame (puck, logic.washer);
	}

	/// <summary>
	/// On the 960 pixel high screen a touch starting at y 200 hits, one at 201 misses, and so does
	/// a swipe starting at 300.
	/// </summary>
	[Theory]
	[InlineData ("tap 320 200", true)]
	[InlineData ("tap 320 201", false)]
	[InlineData ("swipe 320 300 320 500", false)]
	public void OnlyATouchFromUnderTheBorderHits (string touch, bool hits) {
		Run ("wait 1", touch);
		Assert.Equal (hits, logic.washer.GetComponent<Rigidbody> ().velocity.z > 0);
	}

	/// <summary>
	/// On a half-size screen, a tap at y 80 must hit the first puck and the next one alike. So the
	/// border's scaling for the screen must not stack up with each new puck.
	/// </summary>
	[Fact]
	public void TheBorderScalesOnceForEveryPuck () {
		Screen.width = 320;
		Screen.height = 480;
		Program.Start ();
		Run ("wait 1", "tap 160 80", "wait 1.6", "tap 160 80");
		Assert.True (logic.washer.GetComponent<Rigidbody> ().velocity.z > 0);
	}

	/// <summary>
	/// Two goals from one shot count once: score 00001, and the clock goes from 44 to 47 with "+3"
	/// shown. The "+3" clears a second later. A goal 1.5 seconds on counts again.
	/// </summary>
	[Fact]
	public void GoalAddsScoreAndTimeOncePerShot () {
		Run ("wait 1", "swipe 320 100 320 400");
		string screen = Run ("goal", "goal");
		Assert.Contains ("text NumberScore \"00001\"", screen);
		Assert.Contains ("text NumberTime \"00:47\"", screen);
		Assert.Contains ("text NumberAddTime \"+3\"", screen);
		Assert.Contains ("playing goal.soundTouch", screen);
		Assert.Matches (@"goal marker \(2\.13, [0-9.]+, 2\.90\)", screen);
		Assert.Contains ("text NumberAddTime \"\"", Run ("wait 1"));
		Assert.Contains ("text NumberScore \"00002\"", Run ("wait 0.5", "goal"));
	}

	[Fact]
	public void BumpPlaysTheBoardSound () {
		Assert.Contains ("playing board.soundTouch", Run ("wait 1", "bump"));
	}

	/// <summary>
	/// With no file, or a stored "00000", the new score 00001 becomes the best and is written back.
	/// A stored "00007" is kept unchanged. In each case the score is posted to the leaderboard,
	/// result music replaces game music and time stops at scale 0.
	/// </summary>
	[Theory]
	[InlineData (null, "00001")]
	[InlineData ("00000", "00001")]
	[InlineData ("00007", "00007")]
	public void TimeOutShowsTheResultAndKeepsTheBest (string best, string kept) {
		if (best != null)
			File.WriteAllText (UnityPlayerActivity.bestResultPath, best);
		string screen = Run ("wait 1", "goal", "wait 48");
		Assert.Contains ("text textResultPlayer \"00001\"", screen);
		Assert.Contains ("text textValueBestResult \"" + kept + "\"", screen);
		Assert.Equal (kept, File.ReadAllText (UnityPlayerActivity.bestResultPath));
		Assert.Contains ("posted 00001", screen);
		Assert.Contains ("playing Main Camera.whistleShound", screen);
		Assert.Contains ("playing Main Camera.resultBgMusic", screen);
		Assert.DoesNotContain ("playing Main Camera.mainBgMusic", screen);
		Assert.DoesNotContain ("bgPause_normal", screen);
		Assert.Equal (0, Time.timeScale);
	}

	/// <summary>
	/// The click at (560, 50) hits the pause button. While paused the clock stays at 00:44 for five
	/// seconds, and resume at (300, 350) lets it run again. Back while paused resumes the game
	/// rather than closing the activity.
	/// </summary>
	[Fact]
	public void PauseFreezesTheClockUntilResumeOrBack () {
		Run ("wait 1");
		string screen = Run ("click 560 50", "wait 5");
		Assert.Contains ("text NumberTime \"00:44\"", screen);
		Assert.Contains ("texture backgroundPause", screen);
		Assert.DoesNotContain ("bgPause_normal", screen);
		screen = Run ("click 300 350", "wait 1");
		Assert.Contains ("text NumberTime \"00:43\"", screen);
		Assert.DoesNotContain ("texture backgroundPause", screen);

		screen = Run ("click 560 50", "back");
		Assert.DoesNotContain ("texture backgroundPause", screen);
		Assert.DoesNotContain ("activity closed", screen);
		Assert.Equal (1, Time.timeScale);
	}

	/// <summary>
	/// Sound toggles at (100, 780) and music at (500, 780) on the pause popup. Turned off, they
	/// silence shot, goal and board sounds and the game music. A second round turns both back on
	/// and restarts the music, and a third turns them off again.
	/// </summary>
	[Fact]
	public void SwitchesTurnMusicAndSoundsOffAndOn () {
		Run ("wait 1", "click 560 50");
		string screen = Run ("click 100 780", "click 500 780");
		Assert.Contains ("skinSoundButton soundOff", screen);
		Assert.Contains ("skinMusicButton musicOff", screen);
		Assert.DoesNotContain ("mainBgMusic", screen);
		screen = Run ("click 300 350", "tap 320 100", "goal", "bump");
		Assert.DoesNotContain ("playing washer.soundHit", screen);
		Assert.DoesNotContain ("playing goal.soundTouch", screen);
		Assert.DoesNotContain ("playing board.soundTouch", screen);

		screen = Run ("click 560 50", "click 100 780", "click 500 780");
		Assert.Contains ("skinSoundButton defaultCanSound", screen);
		Assert.Contains ("skinMusicButton defaultCanMusic", screen);
		Assert.Contains ("playing Main Camera.mainBgMusic", screen);
		Assert.Contains ("playing washer.soundHit", Run ("click 300 350", "wait 1.6", "tap 320 100"));

		screen = Run ("click 560 50", "click 100 780", "click 500 780");
		Assert.Contains ("skinSoundButton soundOff", screen);
		Assert.Contains ("skinMusicButton musicOff", screen);
		Assert.DoesNotContain ("mainBgMusic", screen);
	}

	/// <summary>
	/// The new-game button sits at (400, 535) on the pause popup and at (400, 615) on the result
	/// popup. Either one resets score and clock to 00:45, removes the popup, brings back the game
	/// music and makes a new puck.
	/// </summary>
	[Theory]
	[InlineData ("click 560 50", "click 400 535")]
	[InlineData ("wait 48", "click 400 615")]
	public void NewGameFromEitherPopupStartsAgain (string open, string newGame) {
		Run ("wait 1", "goal", open);
		GameObject puck = logic.washer;
		string screen = Run (newGame);
		Assert.Contains ("text NumberScore \"00000\"", screen);
		Assert.Contains ("text NumberTime \"00:45\"", screen);
		Assert.DoesNotContain ("texture background", screen);
		Assert.Contains ("playing Main Camera.mainBgMusic", screen);
		Assert.DoesNotContain ("resultBgMusic", screen);
		Assert.NotSame (puck, logic.washer);
		Assert.Contains ("text NumberTime \"00:44\"", Run ("wait 1"));
	}

	/// <summary>
	/// Home is at (150, 530) on the pause popup and at (130, 610) on the other popup. Back closes
	/// the game straight from play. Nothing closes before the closing command.
	/// </summary>
	[Theory]
	[InlineData ("click 560 50", "click 150 530")]
	[InlineData ("wait 46", "click 130 610")]
	[InlineData ("wait 0", "back")]
	public void HomeAndBackCloseTheActivity (string open, string close) {
		Assert.DoesNotContain ("activity closed", Run ("wait 1", open));
		Assert.Contains ("activity closed", Run (close));
	}

	[Theory]
	[InlineData ("en_GB.UTF-8", "Score", "Time", "Total:", "textPause_other", "textScore_en", "_en")]
	[InlineData ("ru_RU.UTF-8", "", "", "", "textPause_ru", "textScore_ru", "_ru")]
	[InlineData ("cs_CZ.UTF-8", "Skóre", "čas", "Celkem:", "textPause_ch", "textScore_ch", "_ch")]
	[InlineData ("de_DE.UTF-8", "Stand", "Zeit", "Resultat:", "textPause_other", "textScore_ge", "_ge")]
	[InlineData ("fr_FR.UTF-8", "Score", "Temps", "Bilan:", "textPause_other", "textScore_fr", "_fr")]
	[InlineData ("pt_BR.UTF-8", "Score", "Time", "Total:", "textPause_other", "textScore_en", "_en")]
	public void LanguagePicksTextsTexturesAndSkins (string lang, string score, string time, string total, string pauseTexture, string scoreTexture, string skin) {
		Environment.SetEnvironmentVariable ("LANG", lang);
		string screen = Run ("wait 1", "click 560 50");
		Assert.Contains ("text textScore \"" + score + "\"", screen);
		Assert.Contains ("text textTime \"" + time + "\"", screen);
		Assert.Contains ("texture textPause " + pauseTexture, screen);
		Assert.Contains ("skinNewGame" + skin, screen);
		Assert.Contains ("skinResume" + skin, screen);
		guiOnScorePopUp popup = Program.Find<guiOnScorePopUp> ();
		Assert.Equal (total, popup.textResult.text);
		Assert.Equal (scoreTexture, popup.textScore.texture.name);
	}
}
