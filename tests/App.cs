using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start, as a player does.
static class App
{
	static string prefs = Path.Combine(Path.GetTempPath(), "flick-football-tests.prefs");
	static StringWriter output;
	static Dictionary<FieldInfo, object> firstValues;

	// A new app start, with what was saved before kept or not; gives what the start printed.
	public static string Start(bool keepSaved = false)
	{
		Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", prefs);
		if(keepSaved)
			PlayerPrefs.Save();
		else
			File.Delete(prefs);
		if(firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach(Type type in typeof(Host).Assembly.GetTypes())
				foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if(!field.IsLiteral && !field.IsInitOnly)
						firstValues[field] = field.GetValue(null);
		}
		// Every static of the game, its stand-ins and the start back to its first value; the
		// collections among them start empty.
		foreach(KeyValuePair<FieldInfo, object> first in firstValues)
			if(first.Value is Array)
				first.Key.SetValue(null, ((Array)first.Value).Clone());
			else if(first.Value is ICollection)
				first.Key.SetValue(null, Activator.CreateInstance(first.Value.GetType()));
			else
				first.Key.SetValue(null, first.Value);
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start();
		return Printed();
	}

	public static string Printed()
	{
		return output.ToString();
	}

	// Runs the commands; gives what they printed.
	public static string Do(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach(string command in commands)
			Host.Command(command);
		return output.ToString().Substring(from);
	}

	public static string Show()
	{
		return Do("show");
	}

	public static MatchManager Match(string button)
	{
		Do("tap ButtonPlay", "tap " + button, "tap ButtonStartMatch");
		return GameObject.Find("MatchManager").GetComponent<MatchManager>();
	}

	public static CareerManager Career(string team = "Algeria")
	{
		Do("tap ButtonPlay", "tap ButtonCareer", "tap ButtonNewCareer");
		Vars.ownCareerTID = Array.FindIndex(Careers().nationData, nation => nation.name == team);
		Do("tap ButtonSelectCareerTeam");
		return Careers();
	}

	public static CareerManager Careers()
	{
		return GameObject.Find("CareerManager").GetComponent<CareerManager>();
	}

	// The team whose turn it is: its flags are bright.
	public static int Turn(MatchManager match)
	{
		return match.flagRenderers[0, 0].color.r == 1 ? 0 : 1;
	}

	// A match against the computer at that skill, on its turn, which is then half a second old.
	public static MatchManager ComputerTurn(int skill)
	{
		Start();
		MatchManager match = Match("Button1Plr");
		if(Turn(match) == 0)
			Do("wait 5");
		Vars.AISkill = skill;
		return match;
	}

	public static string Drag(Transform disc, float x, float y)
	{
		return Do(FormattableString.Invariant($"drag {disc.position.x} {disc.position.y} {x} {y}"));
	}

	public static void Velocity(Transform body, float x, float y)
	{
		Assert.Equal(x, body.rigidbody.velocity.x, 0.01);
		Assert.Equal(y, body.rigidbody.velocity.y, 0.01);
	}

	public static bool Moving(MatchManager match, int team)
	{
		for(int i = 0; i < 3; i++)
			if(match.playerTransform[team, i].rigidbody.velocity.magnitude > 0)
				return true;
		return false;
	}
}
