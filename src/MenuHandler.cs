using UnityEngine;

/// <summary>
/// Shows one menu of the MainMenu scene at a time: it slides up into view while the others are parked
/// out of view. On start it reads back the saved options, then opens the main menu, or the played-out
/// round when the scene comes back after a career match.
/// </summary>
public class MenuHandler : MonoBehaviour {
	// 0 ticked, 1 unticked.
	public Sprite[] checkBox;
	// Skill 1 to 5.
	public Sprite[] stars;
	// Table separators: top division, the middle two, bottom division.
	public Sprite[] tables;
	public bool isAnimating;

	private Transform slidingMenu;
	private float slideStartTime;
	private float slideLength = 0.3f;

	void Start ()
	{
		Vars.sound = PlayerPrefs.GetInt("sound", Vars.sound ? 1 : 0) == 1;
		Vars.timedGame = PlayerPrefs.GetInt("timedGame", Vars.timedGame ? 1 : 0) == 1;
		Vars.goalsRequiredToWin = PlayerPrefs.GetInt("goalsRequiredToWin", Vars.goalsRequiredToWin);
		Vars.matchLength = PlayerPrefs.GetInt("matchLength", Vars.matchLength);
		for(int x = 0; x < 4; x++)
			Vars.divsLocked[x] = PlayerPrefs.GetInt("divsLocked"+x, Vars.divsLocked[x] ? 1 : 0) == 1;

		if(Vars.showMenuOnStart == 1)
		{
			CareerManager careerManager = GameObject.Find("CareerManager").GetComponent<CareerManager>();
			careerManager.CalculateAllResults();
			careerManager.ShowFixtures(true);
			ShowMenu(MenuID.MenuFixtures);
		}
		else
			ShowMenu(MenuID.MenuMain);
	}

	void Update ()
	{
		if(!isAnimating)
			return;

		float left = 1 - (Time.time - slideStartTime) / slideLength;
		if(left <= 0)
		{
			left = 0;
			isAnimating = false;
		}
		slidingMenu.position = new Vector3(0, -18 * left, 0);
	}

	public void ShowMenu(MenuID id)
	{
		foreach(MenuID menu in System.Enum.GetValues(typeof(MenuID)))
			GameObject.Find(menu.ToString()).transform.position = new Vector3(100, 100, 100);

		slidingMenu = GameObject.Find(id.ToString()).transform;
		slidingMenu.position = new Vector3(0, -18, 0);
		slideStartTime = Time.time;
		isAnimating = true;
	}
}
