/*
 * Runs one turn-based match between two three-player teams: Awake creates the six player objects
 * and caches scene references, and Start resets the scores, clocks and menus and hands the first
 * turn to a random side. Each frame, Update routes mouse or touch input to the side whose turn it
 * is. A press selects one of that side's players, and the release sends it toward the point under
 * the pointer. In one-player mode, AIMove plays team 1 instead. The turn passes after each move or
 * after a 5 second move clock runs out. Goals come in through addGoal, which freezes play for 3
 * seconds before a kickoff. Overlay menus are shown and hidden by moving them between the view and
 * (100,100,100), and match settings and scores live in the static Vars.
 */
using UnityEngine;

public class MatchManager : MonoBehaviour {

	/// <summary>
	/// Indexed [team, slot]. Team 0 is moved on playerTurn 1 and is tagged TID0; team 1 is moved on
	/// playerTurn 2 and is tagged TID1. InstantiatePlayers fills all six entries in Awake.
	/// </summary>
	public Transform[,] playerTransform = new Transform[2, 3];
	
	private GameObject playerObject;
	public Sprite selCircleSprite;
	
	public Transform ballTransform;
	
	public bool timerEnabled;
	
	private TextMesh time;
	
	private Ray ray;
	private RaycastHit hit;

	/// <summary>
	/// Seconds left in a timed match. It is reset to Vars.matchLength at Start and on rematch, and
	/// countTime lowers it.
	/// </summary>
	private float timeRemaining;

	public Player[,] playerScripts = new Player[2, 3];
	
	/// <summary>
	/// Holds 1 or 2. changeTurn flips it, and checkWhichPlayerIsClicked only selects players of the
	/// team it names.
	/// </summary>
	private int playerTurn;
	
	/// <summary>
	/// Time.time of the last countTime tick. Since Time.time is scaled, it stops while timeScale is
	/// 0 for the quit menu, so the clock pauses too.
	/// </summary>
	private float previousTime;
	

	private float timeRemainingToMovePreviousTime;

	/// <summary>
	/// Seconds left for the current move. changeTurn and setKickoffPositions set it to 5, and
	/// decreaseTimeRemainingToMove passes the turn when it drops below 0.
	/// </summary>
	private float timeRemainingToMove;
	
	private bool finalMenuVisible;
	
	private bool quitMenuVisible;
	
	/// <summary>
	/// Flags of the side to move are white and those of the other side gray.
	/// </summary>
	public SpriteRenderer[,] flagRenderers= new SpriteRenderer[2, 3];

	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip crowd;
	public AudioClip goal;
	public AudioClip whis;
	public AudioClip kick;
	
	/// <summary>
	/// Set by addGoal and cleared by checkIfBallInNetDelayer. While it is true, input, the AI and
	/// the move clock all do nothing.
	/// </summary>
	bool ballInNet;
	
	float ballInNetDelayer;
	
	/// <summary>
	/// Spaces the warning beep about one second apart once less than 2 seconds of the move clock
	/// remain.
	/// </summary>
	float audioDelayer;
	
	/// <summary>
	/// Time.time before which the AI will not move, set 1 second after each turn change.
	/// </summary>
	float aiNextMoveTime;
	
	bool isPaused;
	
	/// <summary>
	/// Limits AIMove's checks to one every 0.1 seconds.
	/// </summary>
	float AICPUDelayer;
	
	/// <summary>
	/// Holds 1 after a Goal1Tag goal and 2 after a Goal2Tag goal; it decides who kicks off next.
	/// </summary>
	int whichGoal;

	// Use this for initialization
	void Awake () {
	
		Application.targetFrameRate = 60;
		
		//load stuff
		playerObject = (GameObject)Resources.Load("PlayerPref");
		
		selCircleSprite =  Resources.Load<Sprite>("SelectedPlayer");
		
		ballTransform = GameObject.Find("Ball").transform;
		
		time = GameObject.Find("TimeText").GetComponent<TextMesh>();

		// Needs playerObject, loaded above, so the prefab load must come first.
		InstantiatePlayers();
		
	}
	
	void Start ()
	{
		if(Vars.sound)
		{
			audio.loop=true;
			audio.clip=crowd;
			audio.Play();
		}
	
		// Vars.mobile picks the touch path over the mouse path in Update and menuClick.
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android)
			Vars.mobile=true;
		
		if(Vars.timedGame)
			GameObject.Find("TimeObj").SetActive(true);
		else
			GameObject.Find("TimeObj").SetActive(false);
		
			
		timeRemaining=Vars.matchLength;
		
		scorePanelVisible(false);
		
		finalMenu(false);
	
		setKickoffPositions();
		
		// The integer Random.Range excludes its upper bound, so this gives 1 or 2. changeTurn then
		// flips it, and either team may start.
		playerTurn=Random.Range(1, 3);
		
		changeTurn();
		
		// Resets both clock references to now, so time spent loading the scene is not taken off
		// either clock, and blows the whistle.
		setTimerEnabled(true);
		
	}
	
	// Update is called once per frame
	void Update () {
	

		// The rest of Update still runs while a menu is open; the click and AI methods check the
		// menu flags themselves.
		if(finalMenuVisible||quitMenuVisible)
			menuClick();
		// In two-player mode both sides use local input. In one-player mode only turn 1 (team 0)
		// does, and turn 2 goes to AIMove below.
		if(Vars.numberOfPlayers==2 || playerTurn==1)
		{
			if(Vars.mobile)
			{
				checkClickMobile();
			}
			else
			{
				checkClick();
			}
		}
		
		checkIfBallInNetDelayer();
		
		decreaseTimeRemainingToMove();
		
		countTime();
		
		quitClick();
		
		if(Vars.numberOfPlayers==1 && playerTurn==2)
		{
			AIMove();
		}

	}
	
	void quitClick()
	{	
		if(finalMenuVisible)
			return;
	
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Freezes physics and the scaled Time.time, so both clocks and play stop until
			// ButtonYes or ButtonCancel sets timeScale back to 1.
			Time.timeScale = 0;
			quitMenuVisible=true;
			GameObject.Find("MenuQuit").transform.position=new Vector3(0, 0, -1);
		}
	}
	
	/// <summary>
	/// Both branches load MainMenu. A walkover sets the score to 0–3 first, and only when rematches
	/// are not allowed.
	/// </summary>
	void handleQuit(bool walkover)
	{
		if(Vars.allowRematch)
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			if(walkover && !Vars.allowRematch)
			{
				Vars.score[0]=0;
				Vars.score[1]=3;
			}
			Application.LoadLevel("MainMenu");
		}

	}
	
	/// <summary>
	/// Called each frame from countTime in timed games and after each goal pause. It returns true
	/// once the end is reached and shows the final menu. In timed games it also whistles, freezes
	/// play and disables the timer, so countTime stops calling it.
	/// </summary>
	bool checkIfEndGame()
	{
		bool endGame=false;
	
		if(Vars.timedGame)
		{
	
			if(timeRemaining<=0)
			{
			
				if(Vars.sound)
					audio.PlayOneShot(whis);
				
				stopMovement();
				
				setTimerEnabled(false);
				
				endGame=true;
				
				finalMenu(true);

			}
			
		}
		else
		{
		
			if(Vars.score[0]>=Vars.goalsRequiredToWin || Vars.score[1]>=Vars.goalsRequiredToWin)
			{
				endGame=true;
				
				finalMenu(true);
			}
		}


	
		return endGame;
	
	}
	
	void stopMovement()
	{
		// Locks the ball's rotation on all three axes. setKickoffPositions later releases the Z
		// rotation again.
		ballTransform.rigidbody.constraints= RigidbodyConstraints.FreezeRotationX | 
								 RigidbodyConstraints.FreezeRotationY | 
								 RigidbodyConstraints.FreezeRotationZ | 
								 RigidbodyConstraints.FreezePositionZ;
		
		
		ballTransform.rigidbody.velocity = new Vector3(0,0,0);
		playerTransform[0, 0].rigidbody.velocity = new Vector3(0,0,0);
		playerTransform[0, 1].rigidbody.velocity = new Vector3(0,0,0);
		playerTransform[0, 2].rigidbody.velocity = new Vector3(0,0,0);
		playerTransform[1, 0].rigidbody.velocity = new Vector3(0,0,0);
		playerTransform[1, 1].rigidbody.velocity = new Vector3(0,0,0);
		playerTransform[1, 2].rigidbody.velocity = new Vector3(0,0,0);
	}
	
	void countTime ()
	{
	if(!Vars.timedGame || !timerEnabled)
		return;
		
		// Takes off only the time since the last tick. Example: timeRemaining 125.7 gives 125/60 =
		// 2 minutes and 125-120 = 5 seconds, shown as "2:05". A slightly negative value truncates
		// to 0 and shows "0:00".
		timeRemaining-= Time.time-previousTime;
		
		previousTime = Time.time;
		
		checkIfEndGame();

		//calc formatted time text
		int secondsInMinutesFormat=0;
		int secondsInNormalFormat=0;

		if(timeRemaining>=60)
		{
			// The cast applies before the division, so this is integer division of the whole
			// seconds.
			secondsInMinutesFormat=(int)timeRemaining/60;
			secondsInNormalFormat=(int)timeRemaining-(secondsInMinutesFormat*60);
		}
		else
		{
			secondsInNormalFormat=(int)timeRemaining;
		}
		
		if(secondsInNormalFormat>9)
			time.text=""+ secondsInMinutesFormat +":" + secondsInNormalFormat;
		else
			time.text=""+ secondsInMinutesFormat +":0" + secondsInNormalFormat;



	}
	
	void decreaseTimeRemainingToMove()
	{
		if(ballInNet || !timerEnabled)
			return;
		
		// Both the move clock and audioDelayer shrink by the same elapsed time. audioDelayer
		// starts at 0, so the first beep comes as soon as fewer than 2 seconds remain.
		timeRemainingToMove-= Time.time-timeRemainingToMovePreviousTime;
		
		audioDelayer-= Time.time-timeRemainingToMovePreviousTime;
		
		timeRemainingToMovePreviousTime = Time.time;
		
		if(audioDelayer<0)
		{
			if(timeRemainingToMove<2)
			{
				if(Vars.sound)
					audio.PlayOneShot(clip1);
				audioDelayer = 1;
			}
		}
		
		if(timeRemainingToMove<0)
		{
			if(Vars.sound)
				audio.PlayOneShot(clip2);
		}
		

		// On expiry, any half-made selection is dropped and the turn passes without a move;
		// changeTurn restores the 5 seconds.
		if(timeRemainingToMove<0)
		{
			ResetSelectedPlayer();
			changeTurn();
		}
	}
	
	void ResetSelectedPlayer()
	{
		for(int i=0;i<2;i++)
		{
			for(int j=0;j<3;j++)
			{
				playerScripts[i, j].SetSelected(false);
			}
		}
	}
	
	/// <summary>
	/// True if any of the six players is selected; click handling uses it to hold a selection for
	/// the whole drag.
	/// </summary>
	public bool isSelectedPlayer()
	{

		for(int i=0;i<2;i++)
		{
			for(int j=0;j<3;j++)
			{
				if(playerScripts[i, j].isSelected)
					return true;
			}
		}
		
		return false;

	}
	
	/// <summary>
	/// Repeats Start's reset steps, with the score reset added and the crowd sound left as it is.
	/// </summary>
	void rematchClick()
	{
		ResetSelectedPlayer();
		
		Vars.score[0]=0;
		Vars.score[1]=0;
		
		timeRemaining=Vars.matchLength;
		
		finalMenu(false);
		
		setKickoffPositions();
		
		playerTurn=Random.Range(1, 3);
		
		changeTurn();
		
		setTimerEnabled(true);
		
		scorePanelVisible(false);
	}
	
	void checkIfBallInNetDelayer()
	{
		if(!ballInNet)
			return;

		// ballInNetDelayer is 3 seconds after the goal.
		if(Time.time>ballInNetDelayer)
		{
			ballInNet=false;
			
			
			
			// If the goal ended the match, no kickoff is set up: the final menu stays up and the
			// timer stays off.
			if(checkIfEndGame())
				return;
				
			// Example: a Goal1Tag goal credits score[1] and sets whichGoal 1. playerTurn is set to
			// 2, and changeTurn flips it to 1, so team 0, who conceded, kicks off. whichGoal 2
			// lets team 1 kick off the same way.
			if(whichGoal==1)
			{
				playerTurn=2;
				changeTurn();
			}
			if(whichGoal==2)
			{
				playerTurn=1;
				changeTurn();
			}
			ResetSelectedPlayer();
			setKickoffPositions();
			
			setTimerEnabled(true);

			scorePanelVisible(false);
		}
	}

	/// <summary>
	/// Press, drag, release. While the button is held and nothing is selected, it raycasts under
	/// the pointer each frame and selects a player of the side to move. Once a player is selected,
	/// the early return keeps that selection for the rest of the drag.
	/// </summary>
	void checkClick () {
		
		if(ballInNet || finalMenuVisible || quitMenuVisible)
			return;
		
		// In a timed game a disabled timer means full time or the pause after a goal.
		if(Vars.timedGame && !timerEnabled)
				return;
	
		if(Input.GetMouseButton(0))
		{

			// cast a ray and see what has been hit
			if(isSelectedPlayer())
			{
				return;
			}
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			ResetSelectedPlayer();
			
			if(Physics.Raycast(ray, out hit))
			{
				checkWhichPlayerIsClicked();
			}

		}
		
		if(Input.GetMouseButtonUp(0))
		{
			if(!isSelectedPlayer())
				return;
			
			// On release, the point under the pointer becomes the move target for the selected
			// player. Then the selection is cleared and the turn passes.
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			Physics.Raycast(ray, out hit);
			for(int i=0;i<2;i++)
			{
				for(int j=0;j<3;j++)
				{
					if(playerScripts[i, j].isSelected)
						playerScripts[i, j].startMoving(hit.point);
				}
			}
			ResetSelectedPlayer();
			//stop selecting
			changeTurn();
		}
		
			
	}
	
	/// <summary>
	/// Mirrors checkClick with the first touch: Began or Moved selects, and Ended releases. A
	/// Stationary touch does neither.
	/// </summary>
	void checkClickMobile () {
		
		if(ballInNet || finalMenuVisible || quitMenuVisible)
			return;
		
		if(Vars.timedGame && !timerEnabled)
				return;
		
		if(Input.touchCount>0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
			{
				// cast a ray and see what has been hit
				if(isSelectedPlayer())
				{
					return;
				}
				ray = Camera.main.ScreenPointToRay(touch.position);
				
				ResetSelectedPlayer();
				
				if(Physics.Raycast(ray, out hit))
				{
					checkWhichPlayerIsClicked();
				}
			}
			
			
			if(touch.phase == TouchPhase.Ended)
			{
				if(!isSelectedPlayer())
					return;
			
				ray = Camera.main.ScreenPointToRay(touch.position);
				
				Physics.Raycast(ray, out hit);
				for(int i=0;i<2;i++)
				{
					for(int j=0;j<3;j++)
					{
						if(playerScripts[i, j].isSelected)
							playerScripts[i, j].startMoving(hit.point);
					}
				}
				
				ResetSelectedPlayer();
				//stop selecting
				changeTurn();
			}
		}


			
	}
	
	/// <summary>
	/// Reacts only to a fresh click or a touch in its Began phase, then acts on the tag of the
	/// collider hit. Tags matching no button are ignored.
	/// </summary>
	void menuClick()
	{
		// cast a ray and see what has been hit
		bool click=false;
		
		if(Vars.mobile)
		{
			if(Input.touchCount>0)
			{
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began)
				{
					ray = Camera.main.ScreenPointToRay(touch.position);
					click=true;
				}
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				click=true;
			}
		}
		
		
		if(click)
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.gameObject.tag == "rematchButton")
			{
				rematchClick();
			}
			
			if(hit.collider.gameObject.tag == "quitButton")
			{
				handleQuit(false);
			}
			
			if(hit.collider.gameObject.tag == "ButtonYes")
			{
				// The timeScale has to be restored here, because quitClick set it to 0.
				Time.timeScale = 1;
				handleQuit(true);
			}
			
			if(hit.collider.gameObject.tag == "ButtonCancel")
			{
				Time.timeScale = 1;
				quitMenuVisible=false;
				GameObject.Find("MenuQuit").transform.position=new Vector3(100, 100, 100);
			}

		}

	}
	
	/// <summary>
	/// Both the show and hide paths refresh the two score texts, so every call also updates the
	/// panel.
	/// </summary>
	void scorePanelVisible(bool visible)
	{
		if(visible)
		{
			//show panel
			GameObject.Find("ScorePanel").transform.position=new Vector3(0, 0, 0);
		}
		else
		{
			//hide panel
			GameObject.Find("ScorePanel").transform.position=new Vector3(100, 100, 100);
		}
		
		GameObject.Find("TextHomeRes2").GetComponent<TextMesh>().text=""+Vars.score[0];
		GameObject.Find("TextAwayRes2").GetComponent<TextMesh>().text=""+Vars.score[1];
	}
	
	void finalMenu(bool visible)
	{
		finalMenuVisible=visible;
		
		GameObject.Find("TextHomeRes").GetComponent<TextMesh>().text=""+Vars.score[0];
		GameObject.Find("TextAwayRes").GetComponent<TextMesh>().text=""+Vars.score[1];
		
		// Flag sprites are loaded from Resources under "Flags/" plus each team's name from
		// Vars.teamNames.
		GameObject.Find("FlagHome").transform.GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("Flags/"+Vars.teamNames[0]);
		GameObject.Find("FlagAway").transform.GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("Flags/"+Vars.teamNames[1]);

	
		if(visible)
		{
			//show final menu
			GameObject.Find("MenuFinal").transform.position=new Vector3(0, 0, 0);
			// The rematch button only moves into view when rematches are allowed.
			if(Vars.allowRematch)
			{
				GameObject.Find("ButtonRematch").transform.position=new Vector3(-5, -3.5f, -2);
			}
			else
			{
				GameObject.Find("ButtonRematch").transform.position=new Vector3(100, 100, 100);
			}
			//hide score panel
			scorePanelVisible(false);
		}
		else
		{
			//hide final menu
			GameObject.Find("MenuFinal").transform.position=new Vector3(100, 100, 100);
		}
	}
	
	
		
	/// <summary>
	/// Example: with playerTurn 1, team 0 flags turn gray, team 1 flags turn white and playerTurn
	/// becomes 2, so the white side is the one now moving. Each call also restarts the 5 second
	/// move clock and the AI's 1 second wait.
	/// </summary>
	void changeTurn()
	{
		if(playerTurn==1)
		{
			flagRenderers[0,0].color=Color.gray;
			flagRenderers[0,1].color=Color.gray;
			flagRenderers[0,2].color=Color.gray;
	
			flagRenderers[1,0].color=Color.white;
			flagRenderers[1,1].color=Color.white;
			flagRenderers[1,2].color=Color.white;
			
			playerTurn=2;
		}
		else
		{
			flagRenderers[1,0].color=Color.gray;
			flagRenderers[1,1].color=Color.gray;
			flagRenderers[1,2].color=Color.gray;
	
			flagRenderers[0,0].color=Color.white;
			flagRenderers[0,1].color=Color.white;
			flagRenderers[0,2].color=Color.white;
			
			playerTurn=1;
		}
		
		timeRemainingToMove=5;
		
		aiNextMoveTime=Time.time+1;
	}
	
	/// <summary>
	/// Resets both clock references to now, so the next tick only counts time after this call. The
	/// whistle sounds only when enabling.
	/// </summary>
	void setTimerEnabled(bool enabled)
	{
		previousTime= Time.time;
		
		timeRemainingToMovePreviousTime=Time.time;
		
		timerEnabled=enabled;
		
		if(timerEnabled && Vars.sound)
			audio.PlayOneShot(whis);
	}
	
	void InstantiatePlayers()
	{
		for(int i=0;i<2;i++)
		{
			for(int j=0;j<3;j++)
			{
				GameObject gO = (GameObject)Instantiate(playerObject);
				playerScripts[i, j]=gO.GetComponent<Player>();
				// tID is the team index and pID the slot index, matching this object's arrays.
				playerScripts[i, j].tID=i;
				playerScripts[i, j].pID=j;
				playerTransform[i, j]=gO.transform;
				
				//set the flags
				playerTransform[i, j].FindChild("FlagRenderer").GetComponent<SpriteRenderer>().sprite =  Resources.Load<Sprite>("Flags/"+Vars.teamNames[i]);
				
				flagRenderers[i, j]=playerTransform[i, j].FindChild("FlagRenderer").GetComponent<SpriteRenderer>();

				// The TID0 and TID1 tags are what checkWhichPlayerIsClicked uses to tell the teams
				// apart.
				playerTransform[i, j].tag="TID"+i;
			}
		}
	}
	
	void setKickoffPositions()
	{
		// Unlike stopMovement, this leaves the ball's Z rotation free.
		ballTransform.rigidbody.constraints= RigidbodyConstraints.FreezePositionZ | 
								 RigidbodyConstraints.FreezeRotationX | 
								 RigidbodyConstraints.FreezeRotationY;
		
		// The ball starts at the exact origin, which RandomMove uses to detect a kickoff. Team 0
		// lines up on negative x and team 1 mirrors it on positive x.
		ballTransform.transform.position=new Vector3(0, 0, 0);
		playerTransform[0, 0].transform.position=new Vector3(-4, 0, 0);
		playerTransform[0, 1].transform.position=new Vector3(-8.7f, 6, 0);
		playerTransform[0, 2].transform.position=new Vector3(-8.7f, -6, 0);
		playerTransform[1, 0].transform.position=new Vector3(4, 0, 0);
		playerTransform[1, 1].transform.position=new Vector3(8.7f, 6, 0);
		playerTransform[1, 2].transform.position=new Vector3(8.7f, -6, 0);
		
		timeRemainingToMove=5;

	}
	
	void checkWhichPlayerIsClicked()
	{

		// Clicks on anything but a player do nothing, and so do clicks on a player of the side not
		// moving.
		if(hit.collider.tag != "TID0" && hit.collider.tag != "TID1")
			return;
			
			
		if(playerTurn==1 && hit.collider.tag == "TID0")
		{
			hit.collider.transform.GetComponent<Player>().SetSelected(true);
		}
		
		if(playerTurn==2 && hit.collider.tag == "TID1")
		{
			hit.collider.transform.GetComponent<Player>().SetSelected(true);
		}
		
	}
	
	public void addGoal(string _whichGoal)
	{
		// In a timed match, goals after full time or during the post-goal pause are ignored.
		if(Vars.timedGame && !timerEnabled)
			return;
		
		
		
		// A Goal1Tag goal credits score[1] and a Goal2Tag goal score[0]. A tag matching neither
		// still starts the pause below without changing the score or whichGoal.
		if(_whichGoal=="Goal1Tag")
		{
			Vars.score[1]++;
			whichGoal=1;
		}
		if(_whichGoal=="Goal2Tag")
		{
			Vars.score[0]++;
			whichGoal=2;
		}
		
		if(Vars.sound)
			audio.PlayOneShot(goal);
		
		// Starts a 3 second pause. setTimerEnabled(false) stops both clocks until
		// checkIfBallInNetDelayer ends the pause.
		ballInNetDelayer=Time.time+3;
		
		ballInNet=true;
		
		setTimerEnabled(false);
		
		stopMovement();
		
		scorePanelVisible(true);

	}
	
	////ai////
	void AIMove()
	{

		// It checks these in order and ends the turn after the first one that moves a player: a
		// scoring shot (skill 3 and up), a block when the ball is heading for the AI's goal (skill
		// 5 only), and finally a random move. The random move waits until less than 3 of the 5
		// seconds remain. Before that, the AI waits in case the first two become possible.
		if(ballInNet || finalMenuVisible || quitMenuVisible)
			return;
		
		if(Vars.timedGame && !timerEnabled)
			return;
		
		if(Time.time<AICPUDelayer)
			return;
		
		AICPUDelayer=Time.time+0.1f;
		
		if(Time.time<aiNextMoveTime)
			return;


		if(Vars.AISkill>=3 && tryScore())
		{
			changeTurn();
			return;
		}
		
		if(Vars.AISkill==5 && isBallGoingToGoal() && tryBlockShot())
		{
			changeTurn();
			return;
		}

		if(timeRemainingToMove<3)
		{
			RandomMove();
			changeTurn();
			return;
		}

	}
	
	void RandomMove()
	{
		// At kickoff, slot 1 or slot 2 is sent with a random vector whose components lie in [-1,
		// 1].
		if(ballTransform.position == Vector3.zero)
		{
			if(Random.Range(0, 2)==0)
			{
				playerScripts[1, 1].startMovingAI(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
			}
			else
			{
				playerScripts[1, 2].startMovingAI(new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
			}
			return;
		}
	
		//tries to find bottommost player
		for(int i=2;i>-1;i--)
		{
			if(playerTransform[1, i].position.x >ballTransform.position.x)
			{
				playerScripts[1, i].startMovingAI(ballTransform.position);
				return;
			}

		}
		
		//else moves a player standing behind the ball towards a random point near the goal line
		for(int i=0;i<3;i++)
		{
			if(playerTransform[1, i].position.x < ballTransform.position.x)
			{
				playerScripts[1, i].startMovingAISlow(new Vector2(13.5f, Random.Range(-8, 8)));
				return;
			}
		}

	}
	
	/// <summary>
	/// Tries slots 0, 1 and 2 in order; the first that can shoot is sent and stops the search.
	/// </summary>
	bool tryScore()
	{
		for(int i=0;i<3;i++)
		{
			if(canPlayerScore(i))
			{
				return true;
			}
		}
		
		return false;

	}
	
	bool canPlayerScore(int pID)
	{
		float raycastStep;

		// Arrival time is distance over the AI speed. Example: a distance of 6 at skill 3 (27)
		// gives about 0.22 s, and a ball moving at (4.5, 0) is predicted about 1 unit further
		// along x.
		float dist=Vector2.Distance(playerTransform[1, pID].position, ballTransform.position);
		float time=dist/GetAIMaxSpeed();
		
		Vector2 closeballPosition = ballTransform.position;
		Vector2 move = new Vector2(ballTransform.rigidbody.velocity.normalized.x*((ballTransform.rigidbody.velocity.magnitude)*time), ballTransform.rigidbody.velocity.normalized.y*((ballTransform.rigidbody.velocity.magnitude)*time));
		closeballPosition=closeballPosition+move;
		// The code treats the angle as degrees measured from +x, since its cosine feeds the x
		// step. Angles below 90 or above 270 point toward positive x and are rejected.
		float angle=Vars.angle(playerTransform[1, pID].transform.position.x, playerTransform[1, pID].transform.position.y, closeballPosition.x, closeballPosition.y);
		
		//if angle will lead behind player, it's pointless to rotate
		if(angle<90 || angle>270)
			return false;
		
		Vector3 ray_pos = new Vector3(playerTransform[1, pID].position.x, playerTransform[1, pID].position.y, 0);
		// Walks a point from the player in 0.5 unit steps along the angle until it leaves the box
		// |x| < 13.7, |y| < 7.84. Coming within 2.28 of any other player aborts; pID+1 turns the
		// slot into the 1-based id that checkIfPlayerHitsSomePlayer skips.
		while(ray_pos.x < 13.7f && ray_pos.x > -13.7f && ray_pos.y < 7.84f && ray_pos.y > -7.84f)
		{
			raycastStep=Mathf.Cos(Mathf.Deg2Rad*angle)*0.5f;
				ray_pos.x+=raycastStep;
				raycastStep=Mathf.Sin(Mathf.Deg2Rad*angle)*0.5f;
				ray_pos.y+=raycastStep;
			
			if(checkIfPlayerHitsSomePlayer(ray_pos, pID+1))
			{
				return false;
			}
		}
		
		// It counts as a shot only if the walk leaves through the negative-x goal mouth, with x
		// between -14.7 and -13.6 and |y| < 2.47.
		if(ray_pos.x <-13.6f  && ray_pos.x > -14.7f && ray_pos.y < 2.47f && ray_pos.y > -2.47f) //target found!
		{
			playerScripts[1, pID].startMovingAI(closeballPosition);
			return true;
		}
		
		return false;
		
	}
	
	bool isBallGoingToGoal()
	{
		bool isGoingToGoal=false;
		
		float raycastStep;

		Vector3 ray_pos;
		
		// A ball slower than 0.1 never counts as heading for goal.
		if(ballTransform.rigidbody.velocity.magnitude<0.1f)
			return false;
		
		float angle=Vars.angle(0, 0, ballTransform.rigidbody.velocity.x, ballTransform.rigidbody.velocity.y);
		
		//if angle will lead behind player, it's pointless to rotate
		if(angle>90 && angle<270)
			return false;
		
		ray_pos = new Vector3(ballTransform.rigidbody.position.x, ballTransform.rigidbody.position.y, 0);
		
		
		// Walks from the ball in 0.5 unit steps along its velocity until leaving |x| < 13.5, |y| <
		// 8.9. Coming within 1.6 of any of the six players counts as blocked.
		while(ray_pos.x < 13.5f && ray_pos.x > -13.5f && ray_pos.y < 8.9f && ray_pos.y > -8.9f)
		{
			
			raycastStep=Mathf.Cos(Mathf.Deg2Rad*angle)*0.5f;
				ray_pos.x+=raycastStep;
			raycastStep=Mathf.Sin(Mathf.Deg2Rad*angle)*0.5f;
				ray_pos.y+=raycastStep;

			if(checkIfBallHitsSomePlayer(ray_pos))
			{
				return false;
			}
		}
		
		// True only if the walk exits through the positive-x goal mouth, with x between 13.4 and
		// 15.4 and |y| < 2.47.
		if(ray_pos.x > 13.4f && ray_pos.x < 15.4f && ray_pos.y < 2.47f && ray_pos.y > -2.47f)
		{
			isGoingToGoal=true;
		}
		
		return isGoingToGoal;

	}
	
	bool tryBlockShot()
	{

		
		// Slots 0, 1 and 2 are passed as ids 1, 2 and 3, the 1-based form that canPlayerBlock and
		// checkIfPlayerHitsSomePlayer expect.
		if(canPlayerBlock(playerTransform[1, 0].position, 1))
		{
			return true;
		}
		
		if(canPlayerBlock(playerTransform[1, 1].position, 2))
		{
			return true;
		}
		
		if(canPlayerBlock(playerTransform[1, 2].position, 3))
		{
			return true;
		}
		
		return false;
	}
	
	bool canPlayerBlock(Vector3 playerPos, int plrID)
	{
		float raycastStep;

		Vector3 ray_pos;
		
		float angle=Vars.angle(0, 0, ballTransform.rigidbody.velocity.x, ballTransform.rigidbody.velocity.y);
		float enemy_angle;
		
		float ballrayX=ballTransform.transform.position.x;
		float ballrayY=ballTransform.transform.position.y;

		float speed=Vars.distance(0, 0, ballTransform.rigidbody.velocity.x, ballTransform.rigidbody.velocity.y);
		
		// The aim point is the ball position plus one step of speed/5 along its direction. A speed
		// of 10 puts it 2 units ahead.
		raycastStep=Mathf.Cos(Mathf.Deg2Rad*angle)*(speed/5);
			ballrayX+=raycastStep;
		raycastStep=Mathf.Sin(Mathf.Deg2Rad*angle)*(speed/5);
			ballrayY+=raycastStep;
			
		enemy_angle=Vars.angle(playerPos.x, playerPos.y, ballrayX, ballrayY);
		

		ray_pos = new Vector3(playerPos.x, playerPos.y, 0);
		
		// Walks from the player toward the aim point in 0.5 unit steps within |x| < 11.9, |y| <
		// 7.84. Coming within 2.28 of any other player means no block.
		while(ray_pos.x < 11.9f && ray_pos.x > -11.9f && ray_pos.y < 7.84f && ray_pos.y > -7.84f)
		{
			
			raycastStep=Mathf.Cos(Mathf.Deg2Rad*enemy_angle)*0.5f;
				ray_pos.x+=raycastStep;
			raycastStep=Mathf.Sin(Mathf.Deg2Rad*enemy_angle)*0.5f;
				ray_pos.y+=raycastStep;

			if(checkIfPlayerHitsSomePlayer(ray_pos, plrID))
			{
				return false;
			}
			
		}
		
		// The block is accepted only when the walk ends with |y| above 2.47. The matching AI
		// player is then sent at the aim point.
		if(ray_pos.y >2.47f || ray_pos.y <-2.47f)
		{
			if(plrID==1)
			{
				playerScripts[1, 0].startMovingAI(new Vector3(ballrayX, ballrayY, 0));
			}
			if(plrID==2)
			{
				playerScripts[1, 1].startMovingAI(new Vector3(ballrayX, ballrayY, 0));
			}
			if(plrID==3)
			{
				playerScripts[1, 2].startMovingAI(new Vector3(ballrayX, ballrayY, 0));
			}
				
			return true;
			
		}
		return false;
	}
	
	//returns TRUE if the position is close to some player
	bool checkIfBallHitsSomePlayer(Vector3 pos)
	{
	
		//p stands for Player
		float p0x;
		float p0y;
		
		float p1x;
		float p1y;
		
		float p2x;
		float p2y;
		
		float p3x;
		float p3y;
		
		float p4x;
		float p4y;
		
		float p5x;
		float p5y;
		
		bool hit=false;
		
		p0x = playerTransform[0, 0].position.x;
		p0y = playerTransform[0, 0].position.y;
		
		p1x = playerTransform[0, 1].position.x;
		p1y = playerTransform[0, 1].position.y;
		
		p2x = playerTransform[0, 2].position.x;
		p2y = playerTransform[0, 2].position.y;
		
		p3x = playerTransform[1, 0].position.x;
		p3y = playerTransform[1, 0].position.y;
		
		p4x = playerTransform[1, 1].position.x;
		p4y = playerTransform[1, 1].position.y;
		
		p5x = playerTransform[1, 2].position.x;
		p5y = playerTransform[1, 2].position.y;
		
		// All six players are checked with no early exit, using a 1.6 radius, smaller than the
		// 2.28 used for player paths.
		if(Vars.distance(pos.x, pos.y, p0x, p0y)<1.6f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p1x, p1y)<1.6f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p2x, p2y)<1.6f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p3x, p3y)<1.6f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p4x, p4y)<1.6f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p5x, p5y)<1.6f)
		hit=true;

		return hit;
	}
	
	//returns TRUE if the position is close to some player other than the disabled one
	bool checkIfPlayerHitsSomePlayer(Vector3 pos, int disabledPlayer)
	{
	
		//p stands for Player
		float p0x;
		float p0y;
		
		float p1x;
		float p1y;
		
		float p2x;
		float p2y;
		
		float p3x;
		float p3y;
		
		float p4x;
		float p4y;
		
		float p5x;
		float p5y;
		
		bool hit=false;
		
		p0x = playerTransform[0, 0].position.x;
		p0y = playerTransform[0, 0].position.y;
		
		p1x = playerTransform[0, 1].position.x;
		p1y = playerTransform[0, 1].position.y;
		
		p2x = playerTransform[0, 2].position.x;
		p2y = playerTransform[0, 2].position.y;
		
		p3x = playerTransform[1, 0].position.x;
		p3y = playerTransform[1, 0].position.y;
		
		p4x = playerTransform[1, 1].position.x;
		p4y = playerTransform[1, 1].position.y;
		
		p5x = playerTransform[1, 2].position.x;
		p5y = playerTransform[1, 2].position.y;
		
		// Team 0 players are always checked. disabledPlayer only skips one AI slot, so an id
		// outside 1 to 3 skips none.
		if(Vars.distance(pos.x, pos.y, p0x, p0y)<2.28f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p1x, p1y)<2.28f)
		hit=true;
		
		if(Vars.distance(pos.x, pos.y, p2x, p2y)<2.28f)
		hit=true;
		
		// disabledPlayer is 1-based, so 1 to 3 map to slots [1,0] to [1,2].
		if(disabledPlayer!=1)
		{
			if(Vars.distance(pos.x, pos.y, p3x, p3y)<2.28f)
			hit=true;
		}
		
		if(disabledPlayer!=2)
		{
			if(Vars.distance(pos.x, pos.y, p4x, p4y)<2.28f)
			hit=true;
		}
		
		if(disabledPlayer!=3)
		{
			if(Vars.distance(pos.x, pos.y, p5x, p5y)<2.28f)
			hit=true;
		}

		return hit;
	}
	
	public float GetAIMaxSpeed()
	{
		// Skill 5 gives 35, 4 gives 31, 3 gives 27 and 2 gives 23. Any other value, 1 included,
		// falls back to 19. It is only used to estimate arrival time in canPlayerScore.
		float val=19;
		if(Vars.AISkill==5)
			val=35;
		if(Vars.AISkill==4)
			val=31;
		if(Vars.AISkill==3)
			val=27;
		if(Vars.AISkill==2)
			val=23;
		
		return val;
	}
  }
