/*
 * Plays the game as a user would, one test per feature. Each test begins with App.Start and sends
 * Host's commands through App.Do, whose output starts with the echoed command. It then checks the
 * printed text together with the static Vars, PlayerPrefs and the live MatchManager or
 * CareerManager. Some steps set Vars fields directly to reach a known team, round or skill without
 * tapping there. App.Start(true) is used where saved options or a saved career must come back on
 * the next launch.
 */
using UnityEngine;
using Xunit;

// One test for each thing the game offers a player.
public class JobTests
{
	/// <summary>
	/// Colour suffixes as Host prints them: grey for the flags of the side not on turn, yellow for
	/// the player's own team in tables and fixtures.
	/// </summary>
	const string grey = " 0.5,0.5,0.5";
	const string yellow = " 1,1,0";

	[Fact]
	public void StartOpensTheMainMenuWithTheSavedOptionsAndTheAds()
	{
		App.Start();
		App.Do("tap ButtonOptions", "tap ButtonTimeMode", "tap ButtonIncGoals", "tap ButtonSounds");
		string started = App.Start(true);
		Assert.True(Vars.timedGame);
		Assert.False(Vars.sound);
		Assert.Equal(4, Vars.goalsRequiredToWin);
		Assert.Contains("ad: banner created\nad: interstitial requested\n", started);
		// Substring(7) drops the echoed '> show' line, seven characters with its newline, leaving
		// only the four main-menu buttons.
		Assert.Equal("ButtonPlay: [ButtonPlay]\nButtonOptions: [ButtonOptions]\nButtonFacebook: [ButtonFacebook]\nButtonRate: [ButtonRate]\n", App.Do("show").Substring(7));
	}

	[Fact]
	public void OptionsShowAndSaveEachChangeAtOnce()
	{
		App.Start();
		string shown = App.Do("tap ButtonOptions", "show");
		// Defaults before any change: score mode, sound on, 3 goals, 3 minutes.
		Assert.Contains("ButtonScoreMode: [ticked]\nButtonTimeMode: [unticked]\nButtonSounds: [ticked]\n", shown);
		Assert.Contains("TextGoals: 3 goals to win\nTextMinutes: 3 minutes\n", shown);
		shown = App.Do("tap ButtonTimeMode", "tap ButtonSounds", "tap ButtonIncGoals", "tap ButtonDecMins", "show");
		Assert.Contains("ButtonScoreMode: [unticked]\nButtonTimeMode: [ticked]\nButtonSounds: [unticked]\n", shown);
		Assert.Contains("TextGoals: 4 goals to win\nTextMinutes: 2 minutes\n", shown);
		// Read while still on the options menu, so each tap was saved at once. Match length is
		// kept in seconds, so 2 minutes is 120.
		Assert.Equal(new[] { 1, 0, 4, 120 }, new[] { PlayerPrefs.GetInt("timedGame"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("goalsRequiredToWin"), PlayerPrefs.GetInt("matchLength") });
		App.Do("tap ButtonScoreMode", "tap ButtonSounds", "tap ButtonDecGoals", "tap ButtonIncMins");
		Assert.Equal(new[] { 0, 1, 3, 180 }, new[] { PlayerPrefs.GetInt("timedGame"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("goalsRequiredToWin"), PlayerPrefs.GetInt("matchLength") });
		Assert.Contains("ButtonPlay", App.Do("tap ButtonBackOptions", "show"));
	}

	[Fact]
	public void LinksOpenTheirPages()
	{
		App.Start();
		Assert.Contains("opens https://www.facebook.com/pages/", App.Do("tap ButtonFacebook"));
		Assert.Contains("opens https://itunes.apple.com/", App.Do("tap ButtonRate"));
	}

	[Fact]
	public void QuickMatchSetupPicksNationsAndOpponent()
	{
		App.Start();
		CareerManager.NationData[] nations = App.Careers().nationData;
		string shown = App.Do("tap ButtonPlay", "tap Button1Plr", "show");
		string home = nations[Vars.teamIDs[0]].name;
		Assert.Contains("TextHomeTeam: " + home + "\nFlagHome: [Flags/" + home + "]\n", shown);
		Assert.Contains("TextPlayerAway: CPU\nStarsAway: [Stars" + nations[Vars.teamIDs[1]].skill + "]\n", shown);
		// Sets the away index directly so one ButtonIncAway lands on a known nation whose stars
		// can be checked.
		Vars.teamIDs[1] = 4;
		shown = App.Do("tap ButtonIncAway", "show");
		Assert.Contains("TextAwayTeam: Armenia\nFlagAway: [Flags/Armenia]\nTextPlayerAway: CPU\nStarsAway: [Stars1]\n", shown);
		shown = App.Do("tap ButtonBackSelectTeams", "tap Button2Plr", "show");
		Assert.Contains("TextPlayerAway: Player 2\nButtonDecHome", shown);
		Assert.Contains("Button1Plr", App.Do("tap ButtonBackSelectTeams", "show"));
		Assert.Contains("ButtonPlay", App.Do("tap ButtonBackSelectGameMode", "show"));
	}

	[Fact]
	public void MatchStartsWithSixDiscsAtKickOff()
	{
		App.Start();
		string printed = App.Do("tap ButtonPlay", "tap Button2Plr", "tap ButtonStartMatch");
		Assert.Contains("sound: crowd\nsound: whistle\n", printed);
		MatchManager match = GameObject.Find("MatchManager").GetComponent<MatchManager>();
		string shown = App.Show();
		// Kick-off places, with home discs at negative x and away discs mirrored. i / 3 gives the
		// side, so only the side not on turn has grey flags.
		string[] places = { "-4,0", "-8.7,6", "-8.7,-6", "4,0", "8.7,6", "8.7,-6" };
		for(int i = 0; i < 6; i++)
			Assert.Contains("PlayerPref(Clone) at " + places[i] + "\nFlagRenderer: [Flags/" + Vars.teamNames[i / 3] + "]" + (i / 3 == App.Turn(match) ? "" : grey) + "\n", shown);
	}

	[Fact]
	public void AMoveSendsYourDiscAndPassesTheTurn()
	{
		App.Start();
		MatchManager match = App.Match("Button2Plr");
		int turn = App.Turn(match);
		// Dragging the other side's disc moves nothing and keeps the turn.
		App.Drag(match.playerTransform[1 - turn, 0], 0, 3);
		Assert.False(App.Moving(match, 1 - turn));
		Assert.Equal(turn, App.Turn(match));
		Transform disc = match.playerTransform[turn, 1];
		// A drag of 3,-4 is expected to send the disc at 9,-12, three times the drag, and to pass
		// the turn at once.
		App.Drag(disc, disc.position.x + 3, disc.position.y - 4);
		App.Velocity(disc, 9, -12);
		Assert.Equal(1 - turn, App.Turn(match));
		string waited = App.Do("wait 4.9");
		Assert.Equal(1 - turn, App.Turn(match));
		// The first line is the echoed command. 4.9 seconds bring two ticks but no timeout; the
		// timeout falls within the next 0.2 seconds and hands the turn back.
		Assert.Equal("sound: tick\nsound: tick\n", waited.Substring(waited.IndexOf('\n') + 1));
		Assert.Contains("sound: timeout", App.Do("wait 0.2"));
		Assert.Equal(turn, App.Turn(match));
	}

	[Fact]
	public void AGoalScoresPausesThenTheConcedingSideKicksOff()
	{
		App.Start();
		MatchManager match = App.Match("Button2Plr");
		// Moves a home disc off its place so the kick-off can be seen to reset it to -4,0.
		match.playerTransform[0, 0].position = new Vector3(3, 3, 0);
		// Goal1Tag counts for away, 0 1. The clock restarts between 2.9 and 3.1 seconds later, and
		// home, which conceded, kicks off.
		Assert.Contains("ScorePanel: 0 1\n", App.Do("goal Goal1Tag", "show"));
		Assert.False(match.timerEnabled);
		App.Do("wait 2.9");
		Assert.False(match.timerEnabled);
		App.Do("wait 0.2");
		Assert.True(match.timerEnabled);
		Assert.Equal(0, App.Turn(match));
		string shown = App.Show();
		Assert.Contains("PlayerPref(Clone) at -4,0\n", shown);
		Assert.DoesNotContain("ScorePanel", shown);
	}

	[Fact]
	public void ScoreMatchEndsAtTheTargetWithRematchAndQuit()
	{
		App.Start();
		// Two decrements from the default 3 leave one goal to win, so a single goal ends the match
		// after the pause.
		App.Do("tap ButtonOptions", "tap ButtonDecGoals", "tap ButtonDecGoals", "tap ButtonBackOptions");
		App.Match("Button2Plr");
		string shown = App.Do("goal Goal2Tag", "wait 3.1", "show");
		Assert.Contains("TextHomeRes: 1\nTextAwayRes: 0\nFlagHome: [Flags/" + Vars.teamNames[0] + "]\nFlagAway: [Flags/" + Vars.teamNames[1] + "]\nButtonRematch\nButtonQuit\n", shown);
		// Rematch hides the final menu and resets the score to 0 0.
		Assert.DoesNotContain("TextHomeRes", App.Do("tap ButtonRematch", "show"));
		Assert.Equal(new[] { 0, 0 }, Vars.score);
		Assert.Contains("ButtonPlay", App.Do("goal Goal1Tag", "wait 3.1", "tap ButtonQuit", "show"));
	}

	[Fact]
	public void TimedMatchCountsDownToTheWhistle()
	{
		App.Start();
		App.Do("tap ButtonOptions", "tap ButtonTimeMode", "tap ButtonBackOptions");
		App.Match("Button2Plr");
		// A three-minute game shows 2:59 once started and 2:05 after 54 seconds. The next 125
		// seconds still leave it running, and 0.6 more end it at 0:00 with the whistle.
		Assert.Contains("TimeObj: 2:59\n", App.Show());
		Assert.Contains("TimeObj: 2:05\n", App.Do("wait 54", "show"));
		Assert.DoesNotContain("TextHomeRes", App.Do("wait 125", "show"));
		string ended = App.Do("wait 0.6", "show");
		Assert.Contains("sound: whistle\n", ended);
		Assert.Contains("TimeObj: 0:00\n", ended);
		Assert.Contains("TextHomeRes: 0\n", ended);
	}

	[Fact]
	public void BackPausesAndOffersQuitWhichLosesACareerMatch()
	{
		App.Start();
		App.Career();
		// App.Career opens the table with Algeria as the player's team; this plays its first
		// fixture and presses Escape.
		App.Do("tap ButtonCareerPlay", "tap ButtonFixturePlay", "key Escape");
		// Escape pauses with a time scale of 0 and Cancel restores 1. Yes ends the match as a 0 -
		// 3 loss on the fixture list.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ButtonYes\nButtonCancel\n", App.Show());
		App.Do("tap ButtonCancel");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("ButtonYes", App.Show());
		string shown = App.Do("key Escape", "tap ButtonYes", "show");
		Assert.Contains("Fixture2: Algeria Peru 0 - 3" + yellow, shown);
	}

	[Fact]
	public void ComputerMovesOnItsTurn()
	{
		App.Start();
		MatchManager match = App.Match("Button1Plr");
		// With one player the away side is the computer, which starts a move within eight seconds.
		App.Do("wait 8");
		Assert.True(App.Moving(match, 1));
	}

	[Fact]
	public void BallIsHeldStillWhileTheClockIsStoppedAndSoundsOnContact()
	{
		App.Start();
		MatchManager match = App.Match("Button2Plr");
		App.Do("goal Goal1Tag");
		// While the clock is stopped after a goal, a pushed ball is back at rest 0.1 seconds
		// later, and a kick still plays its sound.
		match.ballTransform.rigidbody.velocity = new Vector3(5, 0, 0);
		App.Do("wait 0.1");
		App.Velocity(match.ballTransform, 0, 0);
		Assert.Contains("sound: kick", App.Do("kick"));
	}

	[Fact]
	public void FrameRateIsShown()
	{
		App.Start();
		App.Match("Button2Plr");
		Assert.Contains("FPS: 60.00\n", App.Show());
		// Still 60.00 after a second spent paused, while Host's frames have deltaTime 0.
		Assert.Contains("FPS: 60.00\n", App.Do("key Escape", "wait 1", "tap ButtonCancel", "show"));
	}

	[Fact]
	public void NewCareerChoosesACareerNationAndBuildsTheDivisions()
	{
		App.Start();
		// Decrementing from the first career choice lands on Algeria in Division 4. Argentina, in
		// Division 1, is locked and has no select button.
		string shown = App.Do("tap ButtonPlay", "tap ButtonCareer", "tap ButtonNewCareer", "tap ButtonDecCareer", "show");
		Assert.Contains("TextCareerTeam: Algeria\nFlagCareer: [Flags/Algeria]\nTextDivision: Division 4\n", shown);
		Assert.Contains("TextCareerTeam: Angola", App.Do("tap ButtonIncCareer", "show"));
		shown = App.Do("tap ButtonIncCareer", "show");
		Assert.Contains("TextCareerTeam: Argentina\nFlagCareer: [Flags/Argentina]\nTextDivision: Division 1\nTextLocked: Locked\n", shown);
		Assert.DoesNotContain("ButtonSelectCareerTeam", shown);
		// From index 85, two increments still show Wales; selecting it puts Wales in Division 4 at
		// row 16.
		Vars.ownCareerTID = 85;
		Assert.Contains("TextCareerTeam: Wales", App.Do("tap ButtonIncCareer", "tap ButtonIncCareer", "show"));
		App.Do("tap ButtonSelectCareerTeam");
		Assert.Contains("TableNode16: Wales 0 0 0 0 0 0 0" + yellow, App.Show());
		string[] firsts = { "Argentina", "Belarus", "Austria", "Algeria" };
		for(int i = 0; i < 4; i++)
		{
			// Checks each division's first team, and its last team's id against the key
			// 'div{n}id15', with n counting from 1.
			Assert.Equal(firsts[i], App.Careers().div[i, 0].name);
			Assert.Equal(App.Careers().div[i, 15].id, PlayerPrefs.GetInt("div" + (i + 1) + "id15"));
		}
	}

	[Fact]
	public void TableBrowsesTheDivisions()
	{
		App.Start();
		App.Career();
		string shown = App.Show();
		// The table opens on Division 4 with Separators3 and the player's row in yellow. Increment
		// stays at 4, and decrements stop at Division 1, where a third press changes nothing.
		Assert.Contains("TextTableDivision: Division 4\nSeparators: [Separators3]\nTableNode1: Algeria 0 0 0 0 0 0 0" + yellow + "\nTableNode2: Angola 0 0 0 0 0 0 0\n", shown);
		Assert.Contains("TableNode16: Wales", shown);
		Assert.Contains("Division 4\nSeparators: [Separators3]", App.Do("tap ButtonIncDivision", "show"));
		Assert.Contains("Division 3\nSeparators: [Separators2]", App.Do("tap ButtonDecDivision", "show"));
		Assert.Contains("Division 1\nSeparators: [Separators1]\nTableNode1: Argentina 0 0 0 0 0 0 0\n", App.Do("tap ButtonDecDivision", "tap ButtonDecDivision", "tap ButtonDecDivision", "show"));
		Assert.Contains("ButtonPlay", App.Do("tap ButtonBackTable", "show"));
	}

	[Fact]
	public void CareerMatchPlaysOutTheRound()
	{
		App.Start();
		CareerManager career = App.Career();
		string shown = App.Do("tap ButtonCareerPlay", "show");
		// The round's fixtures, with the player's own in yellow and no scores yet.
		Assert.Contains("Fixture1: Canada Iceland\nFixture2: Algeria Peru" + yellow + "\nFixture3: Australia Gambia\n", shown);
		Assert.Contains("ButtonBackTable", App.Do("tap ButtonBackFixtures", "show"));
		App.Do("tap ButtonCareerPlay", "tap ButtonFixturePlay");
		Assert.Equal(new[] { 1, 61 }, Vars.teamIDs);
		Assert.Equal(2, Vars.AISkill);
		// Goal2Tag scores for home and Goal1Tag for away. The third home goal makes it 3-1 and
		// ends the match at the default target of 3.
		shown = App.Do("goal Goal2Tag", "wait 3.1", "goal Goal1Tag", "wait 3.1", "goal Goal2Tag", "wait 3.1", "goal Goal2Tag", "wait 3.1", "tap ButtonQuit", "show");
		Assert.Contains("Fixture2: Algeria Peru 3 - 1" + yellow, shown);
		// Every division's first fixture is played, and its 16 teams' appearances add up to 16,
		// one each.
		for(int i = 0; i < 4; i++)
		{
			Assert.True(career.fixtures[i, 0].isPlayed);
			int played = 0;
			for(int j = 0; j < 16; j++)
				played += career.div[i, j].a;
			Assert.Equal(16, played);
		}
		shown = App.Do("tap ButtonFixtureContinue", "show");
		// Continue saves round 1, and the table shows Algeria's win: 1 played, 1 won, 3 for, 1
		// against, 3 points.
		Assert.Equal(1, PlayerPrefs.GetInt("Vars.fixtureRound"));
		Assert.Contains("Algeria 1 1 0 0 3 1 3" + yellow, shown);
		Assert.Contains("ButtonCareerPlay", shown);
	}

	[Fact]
	public void ContinueCareerLoadsTheSavedCareer()
	{
		App.Start();
		// With no saved career, Continue's collider is off and it isn't listed. After a career for
		// Angola and a restart, Continue brings back its table.
		Assert.Contains("ButtonContinueCareer can't be tapped", App.Do("tap ButtonPlay", "tap ButtonCareer", "tap ButtonContinueCareer"));
		Assert.DoesNotContain("ButtonContinueCareer", App.Show());
		App.Start();
		App.Career("Angola");
		App.Start(true);
		Assert.Contains("TableNode2: Angola 0 0 0 0 0 0 0" + yellow, App.Do("tap ButtonPlay", "tap ButtonCareer", "tap ButtonContinueCareer", "show"));
	}

	[Fact]
	public void NewSeasonSwapsThreeTeamsBetweenDivisions()
	{
		App.Start();
		CareerManager career = App.Career();
		int[,] ids = new int[4, 16];
		for(int i = 0; i < 4; i++)
			for(int j = 0; j < 16; j++)
			{
				// Points of 16 - j make each division's stored order also its table order, so rows
				// 0 to 2 are the top three and 13 to 15 the bottom three.
				career.div[i, j].p = 16 - j;
				career.div[i, j].w = career.div[i, j].d = career.div[i, j].l = career.div[i, j].gf = career.div[i, j].ga = career.div[i, j].a = 1;
				ids[i, j] = career.div[i, j].id;
			}
		// Round 15 is the last, so the table offers a new season instead of play.
		Vars.fixtureRound = 15;
		string shown = App.Do("tap ButtonIncDivision", "show");
		Assert.Contains("ButtonCareerNewSeason", shown);
		Assert.DoesNotContain("ButtonCareerPlay", shown);
		shown = App.Do("tap ButtonCareerNewSeason", "show");
		Assert.Contains("TextTableDivision: Division 3\n", shown);
		Assert.Contains("Algeria 0 0 0 0 0 0 0" + yellow, shown);
		Assert.False(Vars.divsLocked[2]);
		Assert.Equal(0, PlayerPrefs.GetInt("divsLocked2"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vars.fixtureRound"));
		for(int i = 0; i < 3; i++)
			for(int k = 0; k < 3; k++)
			{
				// The top three of the division below take the bottom three places, and those drop
				// to its top. Algeria, first in Division 4, rises to the unlocked Division 3, the
				// round returns to 0, and Division 2's figures are cleared.
				Assert.Equal(ids[i + 1, k], career.div[i, 13 + k].id);
				Assert.Equal(ids[i, 13 + k], career.div[i + 1, k].id);
			}
		for(int j = 0; j < 16; j++)
			Assert.Equal(0, career.div[1, j].p + career.div[1, j].a + career.div[1, j].gf + career.div[1, j].ga + career.div[1, j].w + career.div[1, j].d + career.div[1, j].l);
	}

	[Fact]
	public void AdsFollowTheScreens()
	{
		App.Start();
		// Exact output: the echo and one interstitial on the way to the mode menu.
		Assert.Equal("> tap ButtonPlay\nad: interstitial shown\n", App.Do("tap ButtonPlay"));
		Assert.DoesNotContain("ad:", App.Do("tap ButtonCareer"));
		// The banner is hidden on the career table, shown on the fixtures and shown again on the
		// main menu. Starting a career fixture hides it and requests the next interstitial.
		Assert.Contains("ad: banner hidden", App.Do("tap ButtonNewCareer", "tap ButtonSelectCareerTeam"));
		Assert.Contains("ad: banner shown", App.Do("tap ButtonCareerPlay"));
		Assert.Contains("ad: banner hidden\n", App.Do("tap ButtonBackFixtures"));
		Assert.Contains("ad: banner shown\n", App.Do("tap ButtonBackTable"));
		Assert.Contains("ad: banner hidden\nad: interstitial requested\n", App.Do("tap ButtonPlay", "tap ButtonCareer", "tap ButtonContinueCareer", "tap ButtonCareerPlay", "tap ButtonFixturePlay"));
	}
}
