/*
 * Checks single rules beneath the player-facing features: table order, result arithmetic, career
 * save and load, option and team bounds, and goals while the clock is stopped. It also covers
 * desktop input, the computer's choices at each skill, and the ads' request and show limits. Each
 * test sets Vars or CareerManager fields directly to reach one case, then runs commands through
 * App as the job tests do.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
	const string yellow = " 1,1,0";

	[Fact]
	public void TableOrdersByPointsThenGoalDifferenceThenGoalsForThenName()
	{
		App.Start();
		CareerManager career = App.Career();
		// Division 4's first four rows as points, goals for and against. Angola (5-0) and
		// Australia (6-1) tie on 1 point and +5, so Australia's 6 goals put it above. Bosnia's +2
		// comes next.
		int[,] rows = { { 3, 1, 1 }, { 1, 5, 0 }, { 1, 6, 1 }, { 1, 2, 0 } };
		for(int j = 0; j < 4; j++)
		{
			career.div[3, j].p = rows[j, 0];
			career.div[3, j].gf = rows[j, 1];
			career.div[3, j].ga = rows[j, 2];
		}
		Assert.Contains("TableNode1: Algeria 0 0 0 0 1 1 3" + yellow + "\nTableNode2: Australia 0 0 0 0 6 1 1\nTableNode3: Angola 0 0 0 0 5 0 1\nTableNode4: Bosnia 0 0 0 0 2 0 1\nTableNode5: Canada", App.Do("tap ButtonIncDivision", "show"));
	}

	[Fact]
	public void ResultsCountPointsAndGoalsWithYourScoreTheRightWayRound()
	{
		App.Start();
		CareerManager career = App.Career("Angola");
		Vars.score = new[] { 3, 1 };
		career.CalculateAllResults();
		// Angola's 3-1 win is stored with score9 1 and score10 3, the player's score on the second
		// side.
		Assert.Equal(new[] { 1, 3 }, new[] { career.fixtures[3, 0].score9, career.fixtures[3, 0].score10 });
		CareerManager.CareerData angola = career.div[3, 1], macedonia = career.div[3, 9];
		Assert.Equal(new[] { 1, 1, 0, 0, 3, 1, 3 }, new[] { angola.a, angola.w, angola.d, angola.l, angola.gf, angola.ga, angola.p });
		Assert.Equal(new[] { 1, 0, 0, 1, 1, 3, 0 }, new[] { macedonia.a, macedonia.w, macedonia.d, macedonia.l, macedonia.gf, macedonia.ga, macedonia.p });
		// In Division 1, simulated, every team has one win or loss, with the winner on 3 goals and
		// the loser on fewer.
		for(int j = 0; j < 16; j++)
		{
			CareerManager.CareerData row = career.div[0, j];
			Assert.Equal(1, row.w + row.l);
			Assert.Equal(3, row.p == 3 ? row.gf : row.ga);
			Assert.True(row.p == 3 ? row.ga < 3 : row.gf < 3);
		}
		// A 2-2 draw in round 1 adds a draw and a point, 4 in all, and gives div[3, 7] a draw too.
		Vars.fixtureRound = 1;
		Vars.score = new[] { 2, 2 };
		career.CalculateAllResults();
		Assert.Equal(new[] { 1, 4 }, new[] { career.div[3, 1].d, career.div[3, 1].p });
		Assert.Equal(1, career.div[3, 7].d);
	}

	[Fact]
	public void SavedCareerLoadsBackAsSavedAndNothingSavedLeavesTheTables()
	{
		App.Start();
		CareerManager career = App.Career("Angola");
		career.div[2, 5].gf = 7;
		career.div[0, 15].p = 9;
		Vars.fixtureRound = 4;
		career.SaveCareer();
		// Flattened copy of all 64 rows, 4 divisions of 16, to compare after loading.
		CareerManager.CareerData[] saved = career.div.Cast<CareerManager.CareerData>().ToArray();
		App.Start(true);
		App.Do("tap ButtonPlay", "tap ButtonCareer", "tap ButtonContinueCareer");
		Assert.Equal(saved, App.Careers().div.Cast<CareerManager.CareerData>());
		Assert.Equal(new[] { 4, 3 }, new[] { Vars.fixtureRound, Vars.ownCareerTID });
		// A plain start has nothing saved, so loadCareer leaves the points and round set here
		// unchanged.
		App.Start();
		career = App.Careers();
		career.div[0, 0].p = 5;
		Vars.fixtureRound = 2;
		career.loadCareer();
		Assert.Equal(new[] { 5, 2 }, new[] { career.div[0, 0].p, Vars.fixtureRound });
	}

	[Fact]
	public void OptionsAndTeamChoiceStayInBounds()
	{
		App.Start();
		Vars.goalsRequiredToWin = 10;
		Vars.matchLength = 600;
		// Goals stay within 1 to 10 and match length within 60 to 600 seconds; team indices stop
		// at 0 and 85.
		App.Do("tap ButtonOptions", "tap ButtonIncGoals", "tap ButtonIncMins");
		Assert.Equal(new[] { 10, 600 }, new[] { PlayerPrefs.GetInt("goalsRequiredToWin"), PlayerPrefs.GetInt("matchLength") });
		Vars.goalsRequiredToWin = 1;
		Vars.matchLength = 60;
		App.Do("tap ButtonDecGoals", "tap ButtonDecMins");
		Assert.Equal(new[] { 1, 60 }, new[] { PlayerPrefs.GetInt("goalsRequiredToWin"), PlayerPrefs.GetInt("matchLength") });
		App.Do("tap ButtonBackOptions", "tap ButtonPlay", "tap Button2Plr");
		Vars.teamIDs[0] = 0;
		Vars.teamIDs[1] = 85;
		string shown = App.Do("tap ButtonDecHome", "tap ButtonIncAway", "show");
		Assert.Contains("TextHomeTeam: Albania\n", shown);
		Assert.Contains("TextAwayTeam: Wales\n", shown);
	}

	[Fact]
	public void GoalTwoCountsForHomeAndIsIgnoredWhileTheTimedClockIsStopped()
	{
		App.Start();
		App.Do("tap ButtonOptions", "tap ButtonTimeMode", "tap ButtonBackOptions");
		MatchManager match = App.Match("Button2Plr");
		// Goal2Tag counts for home. The second goal, while the clock is stopped, is ignored, and
		// away, which conceded, kicks off.
		App.Do("goal Goal2Tag", "goal Goal2Tag");
		Assert.Equal(new[] { 1, 0 }, Vars.score);
		App.Do("wait 3.1");
		Assert.Equal(1, App.Turn(match));
	}

	[Fact]
	public void DesktopMouseMovesDiscsAndAnswersTheMenus()
	{
		App.Start();
		// Set after the start but before the match scene is built, so the match reads a desktop.
		Application.platform = RuntimePlatform.WindowsPlayer;
		MatchManager match = App.Match("Button2Plr");
		Assert.False(Vars.mobile);
		Transform disc = match.playerTransform[App.Turn(match), 0];
		// A drag of 0,2 gives 0,6, the same threefold speed as by touch.
		App.Drag(disc, disc.position.x, disc.position.y + 2);
		App.Velocity(disc, 0, 6);
		App.Do("key Escape", "tap ButtonCancel");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ComputerShootsOnlyOnAClearLine()
	{
		// Skill 3 holds for 0.6 seconds. Moving the home disc to -4,5 clears the line, and disc 0
		// shoots at -27,0 within 0.2 seconds.
		MatchManager match = App.ComputerTurn(3);
		App.Do("wait 0.6");
		Assert.False(App.Moving(match, 1));
		match.playerTransform[0, 0].position = new Vector3(-4, 5, 0);
		App.Do("wait 0.2");
		App.Velocity(match.playerTransform[1, 0], -27, 0);
	}

	[Fact]
	public void ComputerBelowSkillThreeWaitsThenMoves()
	{
		MatchManager match = App.ComputerTurn(2);
		// Below skill 3 it waits even with a clear line, then within the next second sends disc 1
		// or 2, their speeds summing to 23.
		match.playerTransform[0, 0].position = new Vector3(-4, 5, 0);
		App.Do("wait 0.6");
		Assert.False(App.Moving(match, 1));
		App.Do("wait 1");
		Assert.Equal(23, match.playerTransform[1, 1].rigidbody.velocity.magnitude + match.playerTransform[1, 2].rigidbody.velocity.magnitude, 0.01);
	}

	[Fact]
	public void ComputerBlocksAShotAtSkillFiveOnly()
	{
		// Discs and a moving ball set up a shot. Skill 4 lets it pass; at skill 5 disc 0 moves to
		// block within 0.2 seconds.
		MatchManager match = App.ComputerTurn(4);
		match.playerTransform[1, 0].position = new Vector3(10, 6, 0);
		match.playerTransform[1, 1].position = new Vector3(10, -6, 0);
		match.playerTransform[1, 2].position = new Vector3(2, 6, 0);
		match.ballTransform.position = new Vector3(5, 0, 0);
		match.ballTransform.rigidbody.velocity = new Vector3(10, 0, 0);
		App.Do("wait 0.6");
		Assert.False(App.Moving(match, 1));
		Vars.AISkill = 5;
		App.Do("wait 0.2");
		App.Velocity(match.playerTransform[1, 0], -15.652f, -31.305f);
	}

	[Fact]
	public void QuittingAQuickMatchKeepsItsScore()
	{
		App.Start();
		App.Match("Button2Plr");
		// Quitting a quick match returns to the main menu with 1 0 left in Vars.
		App.Do("goal Goal2Tag", "key Escape", "tap ButtonYes");
		Assert.Equal(new[] { 1, 0 }, Vars.score);
		Assert.NotNull(GameObject.Find("ButtonPlay"));
	}

	[Fact]
	public void InterstitialIsRequestedOnceWhilePendingAndShownOnce()
	{
		App.Start();
		AdsGameObject ads = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
		// Only the start's banner and request and a single show are printed; the request while one
		// is pending and the second show add nothing.
		ads.RequestInterstital();
		ads.ShowInterstital();
		ads.ShowInterstital();
		Assert.Equal("ad: banner created\nad: interstitial requested\nad: interstitial shown\n", App.Printed());
	}
}
