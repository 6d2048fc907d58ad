/*
 * Turns taps on menu sprites into menu actions. Unity calls OnMouseDown on the tapped object, and
 * the object's name picks the action. Actions read and write the shared static settings in Vars,
 * save options through PlayerPrefs, and update text and sprites that they look up by name. Career
 * and match work is handed to CareerManager, and screens are switched through MenuHandler. Most
 * actions end by asking AdsGameObject for an interstitial, and the career table screens are filled
 * by ShowTable from CareerManager's sorted division data.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {
	private MenuHandler menuHandler;
	private CareerManager careerManager;
	private AdsGameObject adsGameObject;

	// Use this for initialization
	void Start () 
	{
		// Looks up the three helpers by their exact object names. GameObject.Find only sees active
		// objects, so MenuHandler, CareerManager and AdsGameObject must exist and be active when
		// Start runs, or GetComponent is called on null.
		menuHandler = GameObject.Find ("MenuHandler").GetComponent<MenuHandler>();
		careerManager = GameObject.Find ("CareerManager").GetComponent<CareerManager>();
		adsGameObject = GameObject.Find ("AdsGameObject").GetComponent<AdsGameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown()
	{
		// Clicks are ignored while MenuHandler reports a menu animation, so a second tap during a
		// transition cannot start another action or screen change.
		if(menuHandler.isAnimating)
			return;

		// The action is chosen by this GameObject's name, so renaming a button in the scene
		// quietly disconnects it. Each name is checked separately, and at most one can match.
		string objId = transform.gameObject.name;

		if(objId.Equals("ButtonPlay"))
			ButtonPlay();
		if(objId.Equals("ButtonOptions"))
			ButtonOptions();
		// These two open external pages directly. Unlike the other actions, neither changes menus
		// nor asks for an interstitial.
		if(objId.Equals("ButtonFacebook"))
				Application.OpenURL("https://www.facebook.com/pages/example-game-page/000000000000000");
		if(objId.Equals("ButtonRate"))
				Application.OpenURL("https://itunes.apple.com/us/app/example-game-app/id000000000");
		if(objId.Equals("ButtonBackOptions"))
			ButtonBackOptions();
		if(objId.Equals("ButtonScoreMode"))
			changeGameMode(false);
		if(objId.Equals("ButtonTimeMode"))
			changeGameMode(true);
		if(objId.Equals("ButtonSounds"))
			changeSoundEnabled();
		if(objId.Equals("ButtonDecGoals"))
			changeGoalsRequiredToWin(-1);
		if(objId.Equals("ButtonIncGoals"))
			changeGoalsRequiredToWin(1);
		if(objId.Equals("ButtonDecMins"))
			changeMatchLength(-60);
		if(objId.Equals("ButtonIncMins"))
			changeMatchLength(60);
		if(objId.Equals("Button1Plr"))
			QuickMatchClick(1);
		if(objId.Equals("Button2Plr"))
			QuickMatchClick(2);
		if(objId.Equals("ButtonCareer"))
			ButtonCareer();
		if(objId.Equals("ButtonBackSelectGameMode"))
			ButtonBackSelectGameMode();
		if(objId.Equals("ButtonBackSelectTeams"))
			ButtonBackSelectTeams();
		if(objId.Equals("ButtonDecHome"))
			ButtonDecHome();
		if(objId.Equals("ButtonIncHome"))
			ButtonIncHome();
		if(objId.Equals("ButtonDecAway"))
			ButtonDecAway();
		if(objId.Equals("ButtonIncAway"))
			ButtonIncAway();
		if(objId.Equals("ButtonStartMatch"))
			ButtonStartMatch();
		if(objId.Equals("ButtonNewCareer"))
			ButtonNewCareer();
		if(objId.Equals("ButtonContinueCareer"))
			ButtonContinueCareer();
		if(objId.Equals("ButtonBackCareer"))
			ButtonBackCareer();
		if(objId.Equals("ButtonBackSelectCareerTeam"))
			ButtonBackSelectCareerTeam();
		if(objId.Equals("ButtonDecCareer"))
			ButtonDecCareer();
		if(objId.Equals("ButtonIncCareer"))
			ButtonIncCareer();
		if(objId.Equals("ButtonSelectCareerTeam"))
			ButtonSelectCareerTeam();
		if(objId.Equals("ButtonBackFixtures"))
			ButtonBackFixtures();
		if(objId.Equals("ButtonFixturePlay"))
			ButtonFixturePlay();
		if(objId.Equals("ButtonFixtureContinue"))
			prepareNextRound();
		if(objId.Equals("ButtonBackTable"))
			ButtonBackTable();
		if(objId.Equals("ButtonCareerPlay"))
			ButtonCareerPlay();
		if(objId.Equals("ButtonDecDivision"))
			ButtonDecDivision();
		if(objId.Equals("ButtonIncDivision"))
			ButtonIncDivision();
		if(objId.Equals("ButtonCareerNewSeason"))
			ButtonCareerNewSeason();
	}

	private void ButtonPlay()
	{
		// ShowInterstital displays an ad only if one was requested and is ready, and then clears
		// the request flag. Later calls do nothing until RequestInterstital runs again, so calling
		// it after almost every action is cheap.
		adsGameObject.ShowInterstital();
		menuHandler.ShowMenu(MenuID.MenuSelectGameMode);
	}

	private void ButtonOptions()
	{
		// Refreshes the options screen from Vars before it is shown. checkBox[0] marks the
		// selected mode or enabled sound and checkBox[1] the other option, the same convention
		// that changeGameMode and changeSoundEnabled use.
		setGameModeTexts();
		if(Vars.timedGame)
		{
			GameObject.Find ("ButtonScoreMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
			GameObject.Find ("ButtonTimeMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
		}
		else
		{
			GameObject.Find ("ButtonScoreMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
			GameObject.Find ("ButtonTimeMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
		}
			
		if(Vars.sound)
			GameObject.Find ("ButtonSounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
		else
			GameObject.Find ("ButtonSounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];

		adsGameObject.ShowInterstital();
		menuHandler.ShowMenu(MenuID.MenuOptions);
	}

	private void setGameModeTexts()
	{
		GameObject.Find ("TextGoals").GetComponent<TextMesh>().text = Vars.goalsRequiredToWin + " goals to win";
		// matchLength is held in seconds and shown in whole minutes by integer division, e.g. 300
		// gives "5 minutes".
		GameObject.Find ("TextMinutes").GetComponent<TextMesh>().text = (Vars.matchLength / 60) + " minutes";
	}

	private void QuickMatchClick(int plrCount)
	{
		// Quick matches allow rematches and set showMenuOnStart to 0, whereas ButtonCareer sets it
		// to 1 and forbids rematches. These flags live in Vars for use after the menus.
		Vars.numberOfPlayers = plrCount;
		Vars.allowRematch = true;
		Vars.showMenuOnStart = 0;		
				
		// Both slots start on a random nation. GetRandomTeam fills teamIDs and teamNames, which
		// the label and flag updates below read.
		GetRandomTeam (0);
		GetRandomTeam (1);

		// With one player the away side is the CPU and shows a star rating. stars is indexed by
		// skill minus one, so skill 1 uses stars[0]. With two players the rating is hidden.
		if(Vars.numberOfPlayers == 1)
		{
			//enable teams star rating
			GameObject.Find ("StarsAway").transform.GetComponent<SpriteRenderer>().enabled = true;;
			GameObject.Find ("TextPlayerAway").transform.GetComponent<TextMesh>().text = "CPU";
			GameObject.Find ("StarsAway").transform.GetComponent<SpriteRenderer>().sprite = menuHandler.stars[careerManager.nationData[Vars.teamIDs[1]].skill - 1];
		}
		else
		{
			GameObject.Find ("StarsAway").transform.GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find ("TextPlayerAway").transform.GetComponent<TextMesh>().text = "Player 2";
		}

		GameObject.Find ("TextHomeTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.teamIDs[0]].name;
		// Flag sprites are loaded from Resources under Flags/ by the nation's name, so each nation
		// name must match a sprite asset.
		GameObject.Find ("FlagHome").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.teamIDs[0]].name);

		GameObject.Find ("TextAwayTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.teamIDs[1]].name;
		GameObject.Find ("FlagAway").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.teamIDs[1]].name);
		menuHandler.ShowMenu(MenuID.MenuSelectTeams);
		adsGameObject.ShowInterstital();
	}

	private void ButtonCareer()
	{
		Vars.numberOfPlayers = 1;
		Vars.allowRematch = false;
		Vars.showMenuOnStart = 1;

		// GetInt returns 0 when the key was never set, so a fresh install counts as having no
		// save. The Continue button's sprite, collider and text are switched off together, and
		// without the collider OnMouseDown cannot fire on it.
		if (PlayerPrefs.GetInt ("SavedGame") == 0)
		{
			//disable load buttos when nothing's saved
			GameObject.Find ("ButtonContinueCareer").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find ("ButtonContinueCareer").GetComponent<BoxCollider2D>().enabled = false;
			GameObject.Find ("ButtonContinueCareer").transform.FindChild("Text").gameObject.SetActive(false);
		}
		else
		{
			GameObject.Find ("ButtonContinueCareer").GetComponent<SpriteRenderer>().enabled = true;
			GameObject.Find ("ButtonContinueCareer").GetComponent<BoxCollider2D>().enabled = true;
			GameObject.Find ("ButtonContinueCareer").transform.FindChild("Text").gameObject.SetActive(true);
		}
		
		menuHandler.ShowMenu(MenuID.MenuCareer);
		adsGameObject.ShowInterstital();
	}

	private void ButtonBackSelectGameMode()
	{
		menuHandler.ShowMenu(MenuID.MenuMain);
		adsGameObject.ShowInterstital();
	}

	private void ButtonNewCareer()
	{
		// Career team selection always starts at nation index 1. The lock check runs before the
		// team's division, name and flag are written.
		Vars.ownCareerTID = 1; //middley
		CheckIfDivisionLocked();
		GameObject.Find ("TextDivision").transform.GetComponent<TextMesh>().text = "Division " + careerManager.nationData[Vars.ownCareerTID].division;
		GameObject.Find ("TextCareerTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.ownCareerTID].name;
		GameObject.Find ("FlagCareer").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.ownCareerTID].name);
		menuHandler.ShowMenu (MenuID.MenuSelectCareerTeam);
		adsGameObject.ShowInterstital();
	}

	/// <summary>
	/// Loads the saved career, then fills the table with the player's own division before switching
	/// to the table menu.
	/// </summary>
	private void ButtonContinueCareer()
	{
		//initalize career
		careerManager.loadCareer();

		//load table
		ShowTable(careerManager.GetOwnDivision());
		menuHandler.ShowMenu(MenuID.MenuTable);
		adsGameObject.ShowInterstital();
	}

	private void ButtonBackCareer()
	{
		menuHandler.ShowMenu (MenuID.MenuSelectGameMode);
		adsGameObject.ShowInterstital();
	}

	private void ButtonBackFixtures()
	{
		// Going back from fixtures to the table keeps the banner hidden; only ButtonBackTable
		// turns it back on.
		adsGameObject.BannerVisible(false);
		menuHandler.ShowMenu(MenuID.MenuTable);
		adsGameObject.ShowInterstital();
	}

	private void ButtonFixturePlay()
	{
		adsGameObject.BannerVisible(false);
		// The banner is hidden before CareerManager takes over to set up the match.
		careerManager.setUpCareerMatch();
	}

	private void prepareNextRound()
	{
		// The round is advanced before SaveCareer, so the saved state already points at the next
		// round. ShowTable then reads fixtureRound, and at 15 it offers a new season instead of
		// another match.
		Vars.fixtureRound++;
		careerManager.SaveCareer();

		//load table
		ShowTable(careerManager.GetOwnDivision());
		menuHandler.ShowMenu(MenuID.MenuTable);
		adsGameObject.ShowInterstital();
	}

	private void ButtonBackOptions()
	{
		adsGameObject.ShowInterstital();
		menuHandler.ShowMenu(MenuID.MenuMain);
	}

	private void changeGameMode(bool timedGame)
	{
		// Stores the chosen mode in Vars for the current run and in PlayerPrefs as 1 or 0 so it is
		// kept between runs.
		Vars.timedGame = timedGame;
		if(Vars.timedGame)
		{
			PlayerPrefs.SetInt("timedGame", 1);
			GameObject.Find ("ButtonScoreMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
			GameObject.Find ("ButtonTimeMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
		}
		else
		{
			PlayerPrefs.SetInt("timedGame", 0);
			GameObject.Find ("ButtonScoreMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
			GameObject.Find ("ButtonTimeMode").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
		}
		adsGameObject.ShowInterstital();
	}

	private void changeSoundEnabled()
	{
		// Toggles sound and saves it as 1 or 0 under "sound". Ball reads Vars.sound directly
		// before playing its kick sound.
		if(Vars.sound)
		{
			Vars.sound = false;
			PlayerPrefs.SetInt("sound", 0);
			GameObject.Find ("ButtonSounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
		}
		else
		{
			Vars.sound = true;
			PlayerPrefs.SetInt("sound", 1);
			GameObject.Find ("ButtonSounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
		}
		adsGameObject.ShowInterstital();
	}

	private void changeGoalsRequiredToWin(int amount)
	{
		// Goals to win is clamped to 1..10 after the step, e.g. 10 plus 1 gives 11 and is reset to
		// 10. The clamped value is then saved and the labels refreshed.
		Vars.goalsRequiredToWin += amount;
		if(Vars.goalsRequiredToWin < 1)
			Vars.goalsRequiredToWin = 1;
		if(Vars.goalsRequiredToWin > 10)
			Vars.goalsRequiredToWin = 10;
		PlayerPrefs.SetInt("goalsRequiredToWin", Vars.goalsRequiredToWin);
		setGameModeTexts();
		adsGameObject.ShowInterstital();
	}

	private void changeMatchLength(int amount)
	{
		// Length moves in 60-second steps and is clamped to 60..600 seconds, that is 1 to 10
		// minutes, before it is saved and shown again.
		Vars.matchLength += amount;
		if(Vars.matchLength < 60)
			Vars.matchLength = 60;
		if(Vars.matchLength > 600)
			Vars.matchLength = 600;
		PlayerPrefs.SetInt("matchLength", Vars.matchLength);
		setGameModeTexts();
		adsGameObject.ShowInterstital();
	}

	private void ButtonBackSelectCareerTeam()
	{
		menuHandler.ShowMenu (MenuID.MenuCareer);
		adsGameObject.ShowInterstital();
	}

	private void ButtonDecCareer()
	{
		// ChangeCareerTeam may leave the ID unchanged at either end of the list. In that case the
		// labels below are just rewritten with the same team.
		ChangeCareerTeam (-1);
		
		GameObject.Find ("TextDivision").transform.GetComponent<TextMesh>().text = "Division " + careerManager.nationData[Vars.ownCareerTID].division;
		GameObject.Find ("TextCareerTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.ownCareerTID].name;		
		GameObject.Find ("FlagCareer").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.ownCareerTID].name);
		CheckIfDivisionLocked();
		adsGameObject.ShowInterstital();
	}

	private void ButtonIncCareer()
	{
		ChangeCareerTeam (1);
		
		GameObject.Find ("TextDivision").transform.GetComponent<TextMesh>().text = "Division " + careerManager.nationData[Vars.ownCareerTID].division;
		GameObject.Find ("TextCareerTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.ownCareerTID].name;
		GameObject.Find ("FlagCareer").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.ownCareerTID].name);
		CheckIfDivisionLocked();
		adsGameObject.ShowInterstital();
	}

	private void CheckIfDivisionLocked()
	{
		// The nation's division is 1-based here, so division 1 reads divsLocked[0].
		bool divLocked = Vars.divsLocked[(careerManager.nationData[Vars.ownCareerTID].division)-1];
		if(divLocked)
		{
			GameObject.Find ("TextLocked").GetComponent<TextMesh>().text = "Locked";
			// A locked division parks the select button at (100,100,100), away from its place on
			// the menu, so it cannot be tapped. Unlocking puts it back at its normal local
			// position.
			GameObject.Find ("ButtonSelectCareerTeam").transform.localPosition = new Vector3(100,100,100);
		}
		else
		{
			GameObject.Find ("TextLocked").GetComponent<TextMesh>().text = string.Empty;
			GameObject.Find ("ButtonSelectCareerTeam").transform.localPosition = new Vector3(1.6f,-1.7f,-0.1f);
		}
	}

	private void ButtonSelectCareerTeam()
	{
		//set up career
		careerManager.InitNewCareer ();

		//load table
		ShowTable(careerManager.GetOwnDivision());
		menuHandler.ShowMenu(MenuID.MenuTable);
		adsGameObject.ShowInterstital();
	}

	private void ChangeCareerTeam(int amount)
	{
		// Steps to the nearest nation in the given direction whose division is greater than 0,
		// skipping the rest. For example, from 3, if nation 4 has division 0 and nation 5 has
		// division 2, the ID becomes 5. If no such nation exists the ID stays the same, so the
		// list does not wrap around.
		if (amount > 0) //increase team
		{
			for (int x = Vars.ownCareerTID + 1; x < careerManager.NATIONCOUNT; x++) 
			{
				if (careerManager.nationData[x].division > 0)
				{
					Vars.ownCareerTID = x;
					break; 
				}
			}
		}
		else //decrease team
		{
			for (int x = Vars.ownCareerTID - 1; x > -1; x--) 
			{
				if (careerManager.nationData[x].division > 0)
				{
					Vars.ownCareerTID = x;
					break; 
				}
			}
		}

	}

	private void ShowTable(int divisionToShow)
	{
		// Every table view hides the banner and stores the division on screen in
		// Vars.currentTable, which ButtonDecDivision and ButtonIncDivision step from.
		adsGameObject.BannerVisible(false);
		Vars.currentTable = divisionToShow;
		// divisionToShow is 0-based, so it is shown plus one, e.g. 0 becomes "Division 1".
		GameObject.Find ("TextTableDivision").transform.GetComponent<TextMesh>().text = "Division " + (Vars.currentTable+1);
		// SortDivision must run first, because the loop below reads careerManager._div and expects
		// it to hold this division's rows in display order.
		careerManager.SortDivision(divisionToShow);

		// The separator overlay depends on the division: 0 uses tables[0], 1 and 2 share
		// tables[1], and 3 uses tables[2]. Any other value leaves the previous sprite in place.
		if(divisionToShow == 0)
			GameObject.Find ("Separators").GetComponent<SpriteRenderer>().sprite = menuHandler.tables[0];
		if(divisionToShow == 1 || divisionToShow == 2)
			GameObject.Find ("Separators").GetComponent<SpriteRenderer>().sprite = menuHandler.tables[1];
		if(divisionToShow == 3)
			GameObject.Find ("Separators").GetComponent<SpriteRenderer>().sprite = menuHandler.tables[2];

		//put all the table data into gameObjects
		//TopNode --> 1 --> TopNodeTeam
		for(int x = 0; x < 16; x++)
		{
			// Row x fills the scene object TableNode(x+1), so 16 rows and 16 such objects are
			// expected.
			setTableNode(x, careerManager._div[x].name, careerManager._div[x].a, careerManager._div[x].w, careerManager._div[x].d, careerManager._div[x].l, careerManager._div[x].gf, careerManager._div[x].ga, careerManager._div[x].p, careerManager._div[x].id);
		}

		//turn the play area where we need to if we need a new season or not
		if(Vars.fixtureRound == 15)
		{
			// Once fixtureRound reaches 15, the Play button is parked at (100,100,100) and the New
			// Season button takes its spot; otherwise the two swap back.
			GameObject.Find("ButtonCareerPlay").transform.localPosition = new Vector3(100, 100, 100);
			GameObject.Find ("ButtonCareerNewSeason").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
		}
		else
		{
			GameObject.Find("ButtonCareerNewSeason").transform.localPosition = new Vector3(100, 100, 100);
			GameObject.Find ("ButtonCareerPlay").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
		}
	}

	private void setTableNode(int tableID, string name, int a, int w, int d, int l, int gf, int ga, int p, int id)
	{
		// Each value is written as text into the child with the matching TopNode name.
		// Concatenating with string.Empty turns the ints into strings.
		Transform tableNode = GameObject.Find ("TableNode" + (tableID + 1)).transform;
		tableNode.FindChild ("TopNodeTeam").GetComponent<TextMesh>().text = name;
		tableNode.FindChild ("TopNodeA").GetComponent<TextMesh>().text = string.Empty + a;
		tableNode.FindChild ("TopNodeW").GetComponent<TextMesh>().text = string.Empty + w;
		tableNode.FindChild ("TopNodeD").GetComponent<TextMesh>().text = string.Empty + d;
		tableNode.FindChild ("TopNodeL").GetComponent<TextMesh>().text = string.Empty + l;
		tableNode.FindChild ("TopNodeGF").GetComponent<TextMesh>().text = string.Empty + gf;
		tableNode.FindChild ("TopNodeGA").GetComponent<TextMesh>().text = string.Empty + ga;
		tableNode.FindChild ("TopNodeP").GetComponent<TextMesh>().text = string.Empty + p;

		//color the text white, or in this case, yellow because theyre your team
		Color teamColor = new Color(1,1,1);;
		// The player's own career team is drawn in yellow and every other row in white. All eight
		// cells of the row get the same color.
		if(id == Vars.ownCareerTID)
			teamColor = new Color(1,1,0);
		
		tableNode.FindChild ("TopNodeTeam").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeA").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeW").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeD").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeL").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeGF").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeGA").GetComponent<TextMesh>().color = teamColor;
		tableNode.FindChild ("TopNodeP").GetComponent<TextMesh>().color = teamColor;
	}

	private void ButtonBackSelectTeams()
	{
		menuHandler.ShowMenu (MenuID.MenuSelectGameMode);
		adsGameObject.ShowInterstital();
	}

	private void ButtonDecHome()
	{
		// ChangeTeam clamps instead of wrapping, so a press at either end keeps the same nation.
		ChangeTeam (0, -1);
		
		GameObject.Find ("TextHomeTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.teamIDs[0]].name;
		GameObject.Find ("FlagHome").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.teamIDs[0]].name);
		adsGameObject.ShowInterstital();
	}

	private void ButtonIncHome()
	{
		ChangeTeam (0, 1);
		
		GameObject.Find ("TextHomeTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.teamIDs[0]].name;
		GameObject.Find ("FlagHome").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.teamIDs[0]].name);
		adsGameObject.ShowInterstital();
	}

	private void ButtonDecAway()
	{
		ChangeTeam (1, -1);
		
		GameObject.Find ("TextAwayTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.teamIDs[1]].name;
		GameObject.Find ("FlagAway").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.teamIDs[1]].name);
		// Only the away side shows a star rating, so only the away buttons update it, again
		// indexed by skill minus one.
		GameObject.Find ("StarsAway").transform.GetComponent<SpriteRenderer>().sprite = menuHandler.stars[careerManager.nationData[Vars.teamIDs[1]].skill - 1];
		adsGameObject.ShowInterstital();
	}

	private void ButtonIncAway()
	{
		ChangeTeam (1, 1);
		
		GameObject.Find ("TextAwayTeam").transform.GetComponent<TextMesh>().text = careerManager.nationData[Vars.teamIDs[1]].name;
		GameObject.Find ("FlagAway").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + careerManager.nationData[Vars.teamIDs[1]].name);
		GameObject.Find ("StarsAway").transform.GetComponent<SpriteRenderer>().sprite = menuHandler.stars[careerManager.nationData[Vars.teamIDs[1]].skill - 1];
		adsGameObject.ShowInterstital();
	}

	private void ButtonStartMatch()
	{
		// The banner is hidden before CareerManager starts the match.
		adsGameObject.BannerVisible(false);
		careerManager.StartMatchClick();
	}

	private void GetRandomTeam(int id)
	{
		// Random.Range with int arguments excludes the upper bound, so tempID falls in
		// 0..NATIONCOUNT-1. Both the ID and the name are stored for the slot.
		int tempID = UnityEngine.Random.Range (0, careerManager.NATIONCOUNT);
		Vars.teamNames [id] = careerManager.nationData [tempID].name;
		Vars.teamIDs [id] = tempID;
	}

	private void ChangeTeam(int id, int amount)
	{
		// Shifts the slot's nation index by amount and clamps it to 0..NATIONCOUNT-1, e.g. index 0
		// minus 1 stays 0. The stored name is then refreshed to match.
		Vars.teamIDs [id] += amount;
		if(Vars.teamIDs[id] < 0)
			Vars.teamIDs[id] = 0;
		if(Vars.teamIDs[id] > careerManager.NATIONCOUNT-1)
			Vars.teamIDs[id] = careerManager.NATIONCOUNT-1;
		Vars.teamNames [id] = careerManager.nationData [Vars.teamIDs [id]].name;
	}

	private void ButtonBackTable()
	{
		// Returning from the table to the main menu is the one path in this file that shows the
		// banner again.
		adsGameObject.BannerVisible(true);
		menuHandler.ShowMenu(MenuID.MenuMain);
		adsGameObject.ShowInterstital();
	}

	private void ButtonCareerPlay()
	{
		// CareerManager prepares the fixtures, with false passed to ShowFixtures, before the
		// fixtures menu is shown.
		careerManager.ShowFixtures(false);
		menuHandler.ShowMenu(MenuID.MenuFixtures);
		adsGameObject.ShowInterstital();
	}

	private void ButtonDecDivision()
	{
		// Moves one division back, clamps it to 0..3 (the four divisions the table can show), and
		// redraws the table for it.
		Vars.currentTable--;
		if(Vars.currentTable < 0)
			Vars.currentTable = 0;
		if(Vars.currentTable > 3)
			Vars.currentTable = 3;
		ShowTable(Vars.currentTable);
		adsGameObject.ShowInterstital();

	}

	private void ButtonIncDivision()
	{
		// Same as ButtonDecDivision but one division forward, with the same 0..3 clamp.
		Vars.currentTable++;
		if(Vars.currentTable < 0)
			Vars.currentTable = 0;
		if(Vars.currentTable > 3)
			Vars.currentTable = 3;
		ShowTable(Vars.currentTable);
		adsGameObject.ShowInterstital();
	}

	private void ButtonCareerNewSeason()
	{
		// After newSeason, the player's own division is shown and then passed to UnlockDivs.
		careerManager.newSeason();
		ShowTable(careerManager.GetOwnDivision());
		UnlockDivs(careerManager.GetOwnDivision());
		adsGameObject.ShowInterstital();
	}

	private void UnlockDivs(int _div)
	{
		// Divisions 0, 1 and 2 unlock the matching slot in divsLocked, and 3 unlocks nothing here.
		// All four flags are then saved as divsLocked0 to divsLocked3, with 1 for locked and 0 for
		// unlocked.
		if(_div == 0)
			Vars.divsLocked[0] = false;
		if(_div == 1)
			Vars.divsLocked[1] = false;
		if(_div == 2)
			Vars.divsLocked[2] = false;

		//save to player prefs
		for(int x = 0; x < 4; x++)
		{
			if(Vars.divsLocked[x])
				PlayerPrefs.SetInt("divsLocked"+x, 1);
			else
				PlayerPrefs.SetInt("divsLocked"+x, 0);
		}
	}
}
