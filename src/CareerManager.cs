/*
 * Runs a four-division league of national teams: it holds the nation list, per-division tables of
 * 16 slots and a fixed 15-round fixture template, simulates each round, ranks tables and moves
 * teams between divisions at season end. InitNewCareer or loadCareer fills the div tables from
 * nationData, whose index is the team id used everywhere, while fixtures refer to table slots
 * rather than ids, so a team keeps its schedule by keeping its slot. For a round, setUpCareerMatch
 * writes the own team's pairing into Vars and loads the Match scene, then CalculateAllResults
 * simulates every pairing in all divisions, taking the own team's score from Vars, and books
 * results into the tables. ShowFixtures draws the current round of the own team's division, and
 * newSeason ranks divisions, exchanges three teams across each boundary, clears counters, rebuilds
 * fixtures and saves. State is shared through static Vars fields and stored in PlayerPrefs, and
 * one instance is kept across scene loads.
 */
using UnityEngine;

public class CareerManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; any later copy finds it non-null and destroys its own GameObject.
	/// </summary>
	private static CareerManager instance;
	/// <summary>
	/// Scratch table filled by SortDivision and sortDivision: a copy of one division's 16 rows
	/// reordered best first, so _div[0] is top and _div[15] bottom. Local variables named _div in
	/// several methods are division indexes and hide this field.
	/// </summary>
	public CareerData[] _div = new CareerData[16];
	/// <summary>
	/// Runs parallel to _div during a sort: sijat[i] counts how many other rows the row at i
	/// outranks, so the top row has the highest count.
	/// </summary>
	public int[] sijat = new int[16];
	/// <summary>
	/// Length of nationData; set to 86 in Awake, matching the entries CreateNationArray writes at
	/// indexes 0 to 85.
	/// </summary>
	public int NATIONCOUNT;
	/// <summary>
	/// One table row. id is the nation's index in nationData; a counts matches played
	/// (calculateResult adds one per match), w, d and l count wins, draws and losses, gf and ga
	/// goals for and against, and p points at 3 per win and 1 per draw.
	/// </summary>
	public struct CareerData{
		public int id;
		public string name;
		public int a;
		public int w;
		public int d;
		public int l;
		public int gf;
		public int ga;
		public int p;
		//createnation
		public CareerData(int id, string name){
			this.id = id;
			this.a = 0;
			this.w = 0;
			this.d = 0;
			this.l = 0;
			this.gf = 0;
			this.ga = 0;
			this.p = 0;
			this.name = name;
		}
		
		//createcareer
		public CareerData(int id, int a,int  w,int  d,int  l,int gf,int ga,int p,string name){
			this.id = id;
			this.a = a;
			this.w = w;
			this.d = d;
			this.l = l;
			this.gf = gf;
			this.ga = ga;
			this.p = p;
			this.name = name;
		}
	}
	/// <summary>
	/// One nation list entry: skill runs 1 to 5 in the table and feeds match simulation and
	/// Vars.AISkill; division 1 to 4 picks the starting league in InitNewCareer, and nations with
	/// division 0 are never placed in a league.
	/// </summary>
	public struct NationData{
		public string name;
		public int skill;
		public int division;
		public NationData(string name, int skill, int division){
			this.name = name;
			this.skill = skill;
			this.division = division;
		}
	}
	/// <summary>
	/// One round of one division. t1 to t16 are slot indexes 0 to 15 into a div row, not nation
	/// ids, taken in pairs (t1 v t2, t3 v t4 up to t15 v t16); scoreN holds the goals of the team
	/// in slot tN. isPlayed covers the whole round.
	/// </summary>
	public struct Fixtures{
		public int t1;
		public int t2;
		public int t3;
		public int t4;
		public int t5;
		public int t6;
		public int t7;
		public int t8;
		public int t9;
		public int t10;
		public int t11;
		public int t12;
		public int t13;
		public int t14;
		public int t15;
		public int t16;
		public bool isPlayed;
		public int score1;
		public int score2;
		public int score3;
		public int score4;
		public int score5;
		public int score6;
		public int score7;
		public int score8;
		public int score9;
		public int score10;
		public int score11;
		public int score12;
		public int score13;
		public int score14;
		public int score15;
		public int score16;
		
		public Fixtures(int t1,int t2,int t3,int t4,int t5,int t6,int t7,int t8,int t9,int t10,int t11,int t12,int t13,int t14,int t15,int t16){
			this.t1 = t1;
			this.t2 = t2;
			this.t3 = t3;
			this.t4 = t4;
			this.t5 = t5;
			this.t6 = t6;
			this.t7 = t7;
			this.t8 = t8;
			this.t9 = t9;
			this.t10 = t10;
			this.t11 = t11;
			this.t12 = t12;
			this.t13 = t13;
			this.t14 = t14;
			this.t15 = t15;
			this.t16 = t16;
			// A new round starts unplayed with all scores 0, which ShowFixtures shows as blank
			// results.
			isPlayed = false;
			score1 = 0;
			score2 = 0;
			score3 = 0;
			score4 = 0;
			score5 = 0;
			score6 = 0;
			score7 = 0;
			score8 = 0;
			score9 = 0;
			score10 = 0;
			score11 = 0;
			score12 = 0;
			score13 = 0;
			score14 = 0;
			score15 = 0;
			score16 = 0;
		}
	}
	
	/// <summary>
	/// Goals returned by calculateResult: score1 for its tID1 team, score2 for its tID2 team.
	/// </summary>
	public struct Result{
		public int score1;
		public int score2;
	}
	
	//team data arrays (division * teams) - id, name, played, won, drawn, lost, gf, ga, pts
	//total of 64 teams. divisions 1-4
	public  CareerData[ , ] div;
	//fixture array [division, round]
	public Fixtures[ , ] fixtures;
	/// <summary>
	/// Index is the nation id used by CareerData.id, Vars.ownCareerTID and Vars.teamIDs; it must be
	/// built by CreateNationArray before InitNewCareer, loadCareer or any simulation reads it.
	/// </summary>
	public NationData[] nationData;

	/// <summary>
	/// Looked up by name in Start; ShowFixtures and StartMatchClick call it, so they depend on
	/// Start having run and on a scene object named AdsGameObject.
	/// </summary>
	private AdsGameObject adsGameObject;
	
	// Use this for initialization
	void Awake () {
		// Unity's Destroy takes effect at the end of the frame, so a duplicate still runs the rest
		// of Awake on its own fields before it is removed.
		if(instance) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		// Tables hold default rows (id 0, null name) until InitNewCareer or loadCareer fills them;
		// fixtures is 4 divisions by 15 rounds.
		div = new CareerData[4, 16];
		fixtures = new Fixtures[4, 15];
		_div = new CareerData[16];
		sijat = new int[16];

		// Room for the two teams of the next match, written by setUpCareerMatch with the own team
		// at index 0 and the opponent at 1.
		Vars.teamIDs = new int[2];
		Vars.teamNames = new string[2];
		NATIONCOUNT = 86;

		// Vars is static, so this flag lasts across scene loads and the nation list and fixtures
		// are built only on the first Awake of the run; the kept instance holds them from then on.
		if(Vars.alreadyInitialised == false) {
			Vars.alreadyInitialised = true;
			CreateNationArray();
			CreateFixtures();
		}
	}
	
	// Use this for initialization
	void Start () {
		// GameObject.Find returns null when no object has this name, and GetComponent on that
		// throws here.
		adsGameObject = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Fixed nation list giving name, skill and starting division per index. Exactly 16 entries
	/// carry each of divisions 1 to 4, which is what lets InitNewCareer fill each 16-slot table;
	/// the other 22 carry division 0.
	/// </summary>
	public void CreateNationArray() {
		nationData = new NationData[NATIONCOUNT];
		nationData [0] = new NationData ("Albania", 1, 0);
		nationData [1] = new NationData ("Algeria", 2, 4);
		nationData [2] = new NationData ("Andorra", 1, 0);
		nationData [3] = new NationData ("Angola", 2, 4);
		nationData [4] = new NationData ("Argentina", 5, 1);
		nationData [5] = new NationData ("Armenia", 1, 0);
		nationData [6] = new NationData ("Australia", 2, 4);
		nationData [7] = new NationData ("Austria", 3, 3);
		nationData [8] = new NationData ("Azerbaijan", 1, 0);
		nationData [9] = new NationData ("Belarus", 3, 2);
		nationData [10] = new NationData ("Belgium", 3, 3);
		nationData [11] = new NationData ("Bolivia", 3, 3);
		nationData [12] = new NationData ("Bosnia", 2, 4);
		nationData [13] = new NationData ("Brazil", 5, 1);
		nationData [14] = new NationData ("Bulgaria", 3, 2);
		nationData [15] = new NationData ("Cameroon", 3, 3);
		nationData [16] = new NationData ("Canada", 2, 4);
		nationData [17] = new NationData ("Chile", 4, 2);
		nationData [18] = new NationData ("China", 2, 0);
		nationData [19] = new NationData ("Colombia", 4, 2);
		nationData [20] = new NationData ("Costa Rica", 1, 0);
		nationData [21] = new NationData ("Croatia", 4, 1);
		nationData [22] = new NationData ("Cuba", 1, 0);
		nationData [23] = new NationData ("Cyprus", 1, 0);
		nationData [24] = new NationData ("Czech Republic", 4, 2);
		nationData [25] = new NationData ("Denmark", 4, 2);
		nationData [26] = new NationData ("Ecuador", 3, 2);
		nationData [27] = new NationData ("Egypt", 2, 4);
		nationData [28] = new NationData ("England", 5, 1);
		nationData [29] = new NationData ("Estonia", 1, 0);
		nationData [30] = new NationData ("Faroe islands", 1, 0);
		nationData [31] = new NationData ("Finland", 3, 3);
		nationData [32] = new NationData ("France", 5, 1);
		nationData [33] = new NationData ("Gambia", 2, 4);
		nationData [34] = new NationData ("Georgia", 2, 4);
		nationData [35] = new NationData ("Germany", 5, 1);
		nationData [36] = new NationData ("Ghana", 4, 2);
		nationData [37] = new NationData ("Greece", 3, 2);
		nationData [38] = new NationData ("Hungary", 3, 3);
		nationData [39] = new NationData ("Iceland", 2, 4);
		nationData [40] = new NationData ("India", 1, 0);
		nationData [41] = new NationData ("Ireland", 3, 3);
		nationData [42] = new NationData ("Israel", 3, 3);
		nationData [43] = new NationData ("Italy", 5, 1);
		nationData [44] = new NationData ("Ivory Coast", 4, 2);
		nationData [45] = new NationData ("Japan", 3, 2);
		nationData [46] = new NationData ("Latvia", 1, 0);
		nationData [47] = new NationData ("Liechtenstein", 1, 0);
		nationData [48] = new NationData ("Lithuania", 1, 0);
		nationData [49] = new NationData ("Luxembourg", 1, 0);
		nationData [50] = new NationData ("Macedonia", 2, 4);
		nationData [51] = new NationData ("Mexico", 4, 2);
		nationData [52] = new NationData ("Moldova", 1, 0);
		nationData [53] = new NationData ("Montenegro", 2, 4);
		nationData [54] = new NationData ("Morocco", 3, 2);
		nationData [55] = new NationData ("Netherlands", 5, 1);
		nationData [56] = new NationData ("New zealand", 1, 0);
		nationData [57] = new NationData ("Nigeria", 4, 1);
		nationData [58] = new NationData ("Northern Ireland", 2, 4);
		nationData [59] = new NationData ("Norway", 3, 3);
		nationData [60] = new NationData ("Paraquay", 3, 2);
		nationData [61] = new NationData ("Peru", 2, 4);
		nationData [62] = new NationData ("Poland", 3, 3);
		nationData [63] = new NationData ("Portugal", 5, 1);
		nationData [64] = new NationData ("Romania", 4, 2);
		nationData [65] = new NationData ("Russia", 4, 1);
		nationData [66] = new NationData ("Saudi Arabia", 1, 0);
		nationData [67] = new NationData ("Scotland", 3, 3);
		nationData [68] = new NationData ("Senegal", 3, 3);
		nationData [69] = new NationData ("Serbia", 4, 1);
		nationData [70] = new NationData ("Slovakia", 3, 3);
		nationData [71] = new NationData ("Slovenia", 2, 4);
		nationData [72] = new NationData ("South Africa", 3, 3);
		nationData [73] = new NationData ("Spain", 5, 1);
		nationData [74] = new NationData ("Sweden", 4, 1);
		nationData [75] = new NationData ("Switzerland", 4, 2);
		nationData [76] = new NationData ("Thailand", 1, 0);
		nationData [77] = new NationData ("Trinidad & tobago", 2, 0);
		nationData [78] = new NationData ("Tunisia", 3, 4);
		nationData [79] = new NationData ("Turkey", 4, 1);
		nationData [80] = new NationData ("Ukraine", 4, 1);
		nationData [81] = new NationData ("United arab emirates", 1, 0);
		nationData [82] = new NationData ("United States", 3, 3);
		nationData [83] = new NationData ("Uruguay", 3, 3);
		nationData [84] = new NationData ("Venezuela", 1, 0);
		nationData [85] = new NationData ("Wales", 2, 4);
	}

	/// <summary>
	/// Writes the same 15-round template into all four divisions and rewinds Vars.fixtureRound to
	/// 0. Each row pairs 8 matches among slots 0 to 15; round 0, for example, opens with slot 4
	/// against slot 8. Because entries are slots, the schedule follows whoever occupies a slot,
	/// which lets newSeason move teams into existing slots. Rebuilding also clears every score and
	/// isPlayed flag.
	/// </summary>
	public void CreateFixtures() {
		Vars.fixtureRound = 0;
		
		for (int i = 0; i < 4; i++) {
			
			fixtures [i, 0] = new Fixtures (4, 8, 0, 12, 2, 6, 13, 10, 9, 1, 15, 11, 7, 5, 14, 3);
			fixtures [i, 1] = new Fixtures (11, 2, 1, 7, 3, 13, 10, 0, 5, 15, 8, 9, 12, 4, 6, 14);
			fixtures [i, 2] = new Fixtures (11, 6, 4, 10, 0, 3, 2, 5, 13, 14, 9, 12, 15, 1, 7, 8);
			fixtures [i, 3] = new Fixtures (1, 2, 3, 4, 10, 9, 5, 11, 8, 15, 12, 7, 6, 13, 14, 0);
			fixtures [i, 4] = new Fixtures (11, 1, 4, 14, 0, 13, 2, 8, 5, 6, 9, 3, 15, 12, 7, 10);
			fixtures [i, 5] = new Fixtures (1, 5, 3, 7, 13, 4, 10, 15, 8, 11, 12, 2, 6, 0, 14, 9);
			fixtures [i, 6] = new Fixtures (11, 12, 1, 6, 4, 0, 2, 10, 5, 8, 9, 13, 15, 3, 7, 14);
			fixtures [i, 7] = new Fixtures (3, 2, 0, 9, 13, 7, 10, 11, 8, 1, 12, 5, 6, 4, 14, 15);
			fixtures [i, 8] = new Fixtures (11, 3, 1, 12, 2, 14, 5, 10, 8, 6, 9, 4, 15, 13, 7, 0);
			fixtures [i, 9] = new Fixtures (4, 7, 3, 5, 0, 15, 13, 2, 10, 1, 12, 8, 6, 9, 14, 11);
			fixtures [i, 10] = new Fixtures (11, 13, 1, 3, 2, 0, 5, 14, 8, 10, 12, 6, 15, 4, 7, 9);
			fixtures [i, 11] = new Fixtures (4, 2, 3, 8, 0, 11, 13, 5, 10, 12, 9, 15, 6, 7, 14, 1);
			fixtures [i, 12] = new Fixtures (11, 4, 1, 13, 2, 9, 10, 6, 5, 0, 8, 14, 12, 3, 15, 7);
			fixtures [i, 13] = new Fixtures (4, 5, 3, 10, 0, 1, 13, 8, 9, 11, 6, 15, 7, 2, 14, 12);
			fixtures [i, 14] = new Fixtures (11, 7, 1, 4, 2, 15, 10, 14, 5, 9, 8, 0, 12, 13, 6, 3);
		}
	}

	/// <summary>
	/// Fills division table i from the nations whose division is i+1, in nationData order, so slot
	/// k holds the k-th such nation; Argentina, the first nation with division 1, lands in slot 0
	/// of the top table. k passes 15 only if a division has more than 16 nations, which the current
	/// list avoids.
	/// </summary>
	public void InitNewCareer() {
		int k = 0;
		for(int i = 0; i < NATIONCOUNT; i++) {
			if(nationData[i].division == 1) {
				div[0, k] = new CareerData (i, nationData[i].name);
				k++;
			}
		}
		// k restarts so each division fills from slot 0.
		k = 0;
		for(int i = 0; i < NATIONCOUNT; i++) {
			if(nationData[i].division == 2) {
				div[1, k] = new CareerData (i, nationData[i].name);
				k++;
			}
		}
		k = 0;
		for(int i = 0; i < NATIONCOUNT; i++) {
			if(nationData[i].division == 3) {
				div[2, k] = new CareerData (i, nationData[i].name);
				k++;
			}
		}
		k = 0;
		for(int i = 0; i < NATIONCOUNT; i++) {
			if(nationData[i].division == 4) {
				div[3, k] = new CareerData (i, nationData[i].name);
				k++;
			}
		}
		// CreateFixtures rewinds the round to 0 before SaveCareer stores it, so a new career
		// starts at round 0.
		CreateFixtures();
		SaveCareer();
	}

	/// <summary>
	/// Stores every row as flat PlayerPrefs keys built from the 1-based division number, the field
	/// and the slot; division index 2, slot 5, goals for is written as div3gf5. Besides the rows,
	/// only the saved-game flag, the own team id and the current round index are written.
	/// </summary>
	public void SaveCareer() {
		for(int i = 0; i < 4; i++) {
			for(int j = 0; j < 16; j++) {
				PlayerPrefs.SetInt((("div" + (i+1)) + "id") + j, div[i,j].id);
				PlayerPrefs.SetString((("div" + (i+1)) + "name") + j, div[i,j].name);
				PlayerPrefs.SetInt((("div" + (i+1)) + "a") + j, div[i,j].a);
				PlayerPrefs.SetInt((("div" + (i+1)) + "w") + j, div[i,j].w);
				PlayerPrefs.SetInt((("div" + (i+1)) + "d") + j, div[i,j].d);
				PlayerPrefs.SetInt((("div" + (i+1)) + "l") + j, div[i,j].l);
				PlayerPrefs.SetInt((("div" + (i+1)) + "gf") + j, div[i,j].gf);
				PlayerPrefs.SetInt((("div" + (i+1)) + "ga") + j, div[i,j].ga);
				PlayerPrefs.SetInt((("div" + (i+1)) + "p") + j, div[i,j].p);
			}
		}
		// loadCareer checks this flag before reading anything.
		PlayerPrefs.SetInt("SavedGame", 1);
		PlayerPrefs.SetInt("Vars.ownCareerTID", Vars.ownCareerTID);
		PlayerPrefs.SetInt("Vars.fixtureRound", Vars.fixtureRound);
	}

	/// <summary>
	/// Rebuilds the tables from the keys SaveCareer writes. PlayerPrefs.GetInt returns 0 for a
	/// missing key, so without a save the method returns with the tables untouched.
	/// </summary>
	public void loadCareer() {
		if(PlayerPrefs.GetInt("SavedGame") == 0) {
			return;
		}

		// The round index is used against the fixtures array already in memory, since fixtures
		// themselves are not read back.
		Vars.ownCareerTID = PlayerPrefs.GetInt("Vars.ownCareerTID");
		Vars.fixtureRound = PlayerPrefs.GetInt("Vars.fixtureRound");

		for(int i = 0; i < 4; i++) {
			for(int j = 0; j < 16; j++) {
				// The name is looked up in nationData by the saved id instead of reading the
				// stored name key, so nationData must already be built; values follow the
				// constructor order id, a, w, d, l, gf, ga, p, name.
				div[i,j] = new CareerData(PlayerPrefs.GetInt(("div" + (i+1)) + "id" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "a" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "w" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "d" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "l" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "gf" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "ga" + j),
				                          PlayerPrefs.GetInt(("div" + (i+1)) + "p" + j),
				                          nationData[PlayerPrefs.GetInt(("div" + (i+1)) + "id" + j)].name);
				
			}
		}
	}

	/// <summary>
	/// Returns the division index 0 to 3 whose table holds Vars.ownCareerTID, or 0 when no row
	/// matches. The break leaves only the inner loop; when ids are unique across the tables, as
	/// InitNewCareer and swap keep them, no later row can match again.
	/// </summary>
	public int GetOwnDivision() {
		int _div = 0;
		for(int i = 0; i < 4; i++) {
			for(int j = 0; j < 16; j++) {
				if(Vars.ownCareerTID == div[i,j].id) {
					_div = i;
					break;
				}
			}
		}
		return _div;
	}

	/// <summary>
	/// Public form of the ranking, with the same steps as sortDivision: copies one division into
	/// _div, scores each row by pairwise comparison into sijat, then sorts both arrays so the best
	/// row ends at _div[0]. The div table itself is not reordered.
	/// </summary>
	public void SortDivision(int divisionToShow) {
		// Copies field by field into the shared _div array and clears each rank counter.
		for (int i = 0; i < 16; i++) {
			_div [i].name = div [divisionToShow, i].name;
			_div [i].id = div [divisionToShow, i].id;
			_div [i].a = div [divisionToShow, i].a;
			_div [i].w = div [divisionToShow, i].w;
			_div [i].d = div [divisionToShow, i].d;
			_div [i].l = div [divisionToShow, i].l;
			_div [i].gf = div [divisionToShow, i].gf;
			_div [i].ga = div [divisionToShow, i].ga;
			_div [i].p = div [divisionToShow, i].p;
			sijat [i] = 0;
		}
		
		// Every pair gives exactly one point to the better row: more points first, then larger
		// goal difference, then more goals scored, then the name order (a name comparing as -1
		// wins, anything else goes to j). Example: A and B both on 10 points, A with difference +3
		// and B +1, gives A the point. A row that beats all 15 others ends with 15 and sorts to
		// the top.
		for(int i = 0; i < 16; i++) {
			for(int j = i+1; j < 16; j++) {
				if(_div[i].p>_div[j].p) sijat[i]+=1;
				if(_div[i].p<_div[j].p) sijat[j]+=1;
				if(_div[i].p==_div[j].p){
					if(_div[i].gf-_div[i].ga>_div[j].gf-_div[j].ga) sijat[i]+=1;
					if(_div[i].gf-_div[i].ga<_div[j].gf-_div[j].ga) sijat[j]+=1;
					if(_div[i].gf-_div[i].ga==_div[j].gf-_div[j].ga){
						if(_div[i].gf>_div[j].gf) sijat[i]+=1;
						if(_div[i].gf<_div[j].gf) sijat[j]+=1;
						if(_div[i].gf==_div[j].gf){
							if(_div[i].name.CompareTo(_div[j].name)==-1) sijat[i]+=1;
							else sijat[j]+=1;
						}
					}
				}
			}
		}
		
		//sort based on sijat[]
		string tstr;
		int tn1, tn2, tn3, tn4, tn5, tn6, tn7, tn9, tn10;
		// Bubble sort by descending count, moving each field and the counter together so rows and
		// counts stay aligned; each pass sinks the lowest remaining count to position i.
		for (int i = 15; i > 0; i--)
		{
			for (int j = 0; j < i; j++)
			{
				// Strict comparison, so rows with equal counts keep their relative order.
				if (sijat[j] < sijat[j+1])
				{
					tstr = _div[j].name;
					tn1 = _div[j].id;
					tn2 = _div[j].a;
					tn3 = _div[j].w;
					tn4 = _div[j].d;
					tn5 = _div[j].l;
					tn6 = _div[j].gf;
					tn7 = _div[j].ga;
					tn9 = _div[j].p; 
					tn10 = sijat[j];
					_div[j].name = _div[j+1].name;
					_div[j].id = _div[j+1].id;
					_div[j].a = _div[j+1].a;
					_div[j].w = _div[j+1].w;
					_div[j].d = _div[j+1].d;
					_div[j].l = _div[j+1].l;
					_div[j].gf = _div[j+1].gf;
					_div[j].ga = _div[j+1].ga;
					_div[j].p = _div[j+1].p;
					sijat[j] = sijat[j+1];
					_div[j+1].name = tstr;
					_div[j+1].id = tn1;
					_div[j+1].a = tn2;
					_div[j+1].w = tn3;
					_div[j+1].d = tn4;
					_div[j+1].l = tn5;
					_div[j+1].gf = tn6;
					_div[j+1].ga = tn7;
					_div[j+1].p = tn9;
					sijat[j+1] = tn10;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the current round (Vars.fixtureRound) of the own team's division into eight scene
	/// nodes, Fixture1 to Fixture8, one per slot pair, and turns on the banner ad. With isResult
	/// true only the Continue button is moved into place, otherwise Back and Play are.
	/// </summary>
	public void ShowFixtures(bool isResult) {
		adsGameObject.BannerVisible (true);
		int _div = GetOwnDivision();

		// Each node takes the two slots of one pair: names and ids come from the div row in that
		// slot, scores from the matching scoreN fields, and the round-wide isPlayed flag decides
		// whether scores show.
		setFixtureNode(1, div[_div, fixtures [_div, Vars.fixtureRound].t1].name, div[_div, fixtures [_div, Vars.fixtureRound].t2].name, 
		               fixtures [_div, Vars.fixtureRound].score1, fixtures [_div, Vars.fixtureRound].score2,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t1].id, div[_div, fixtures [_div, Vars.fixtureRound].t2].id);
		setFixtureNode(2, div[_div, fixtures [_div, Vars.fixtureRound].t3].name, div[_div, fixtures [_div, Vars.fixtureRound].t4].name, 
		               fixtures [_div, Vars.fixtureRound].score3, fixtures [_div, Vars.fixtureRound].score4,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t3].id, div[_div, fixtures [_div, Vars.fixtureRound].t4].id);
		setFixtureNode(3, div[_div, fixtures [_div, Vars.fixtureRound].t5].name, div[_div, fixtures [_div, Vars.fixtureRound].t6].name, 
		               fixtures [_div, Vars.fixtureRound].score5, fixtures [_div, Vars.fixtureRound].score6,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t5].id, div[_div, fixtures [_div, Vars.fixtureRound].t6].id);
		setFixtureNode(4, div[_div, fixtures [_div, Vars.fixtureRound].t7].name, div[_div, fixtures [_div, Vars.fixtureRound].t8].name, 
		               fixtures [_div, Vars.fixtureRound].score7, fixtures [_div, Vars.fixtureRound].score8,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t7].id, div[_div, fixtures [_div, Vars.fixtureRound].t8].id);
		setFixtureNode(5, div[_div, fixtures [_div, Vars.fixtureRound].t9].name, div[_div, fixtures [_div, Vars.fixtureRound].t10].name, 
		               fixtures [_div, Vars.fixtureRound].score9, fixtures [_div, Vars.fixtureRound].score10,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t9].id, div[_div, fixtures [_div, Vars.fixtureRound].t10].id);
		setFixtureNode(6, div[_div, fixtures [_div, Vars.fixtureRound].t11].name, div[_div, fixtures [_div, Vars.fixtureRound].t12].name, 
		               fixtures [_div, Vars.fixtureRound].score11, fixtures [_div, Vars.fixtureRound].score12,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t11].id, div[_div, fixtures [_div, Vars.fixtureRound].t12].id);
		setFixtureNode(7, div[_div, fixtures [_div, Vars.fixtureRound].t13].name, div[_div, fixtures [_div, Vars.fixtureRound].t14].name, 
		               fixtures [_div, Vars.fixtureRound].score13, fixtures [_div, Vars.fixtureRound].score14,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t13].id, div[_div, fixtures [_div, Vars.fixtureRound].t14].id);
		setFixtureNode(8, div[_div, fixtures [_div, Vars.fixtureRound].t15].name, div[_div, fixtures [_div, Vars.fixtureRound].t16].name, 
		               fixtures [_div, Vars.fixtureRound].score15, fixtures [_div, Vars.fixtureRound].score16,
		               fixtures [_div, Vars.fixtureRound].isPlayed,
		               div[_div, fixtures [_div, Vars.fixtureRound].t15].id, div[_div, fixtures [_div, Vars.fixtureRound].t16].id);
		
		if(isResult == true) {
			// Buttons not in use are placed at (100, 100, 100), away from the positions at y -1.7
			// used for active ones.
			GameObject.Find("ButtonBackFixtures").transform.localPosition = new Vector3(100f, 100f, 100f);
			GameObject.Find("ButtonFixturePlay").transform.localPosition = new Vector3(100f, 100f, 100f);
			GameObject.Find("ButtonFixtureContinue").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
		} else {
			GameObject.Find("ButtonBackFixtures").transform.localPosition = new Vector3(-2.3f, -1.7f, -0.1f);
			GameObject.Find("ButtonFixturePlay").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
			GameObject.Find("ButtonFixtureContinue").transform.localPosition = new Vector3(100f, 100f, 100f);
		}
	}
	
	/// <summary>
	/// Fills one fixture node found by name: team names always, and the dash and both scores only
	/// when the round is played, otherwise blanks. A pairing that includes Vars.ownCareerTID is
	/// drawn yellow and every other white; all six text parts are recoloured each time, so a reused
	/// node never keeps an earlier highlight.
	/// </summary>
	private void setFixtureNode(int nodeID, string home, string away, int homeScore, int awayScore, bool isPlayed, int tID1, int tID2) {
		Transform node_tr = GameObject.Find("Fixture" + nodeID).transform;
		
		node_tr.FindChild("FixtureHomeTeam").GetComponent<TextMesh>().text = home;
		node_tr.FindChild("FixtureAwayTeam").GetComponent<TextMesh>().text = away;
		if(isPlayed) {
			node_tr.FindChild("FixtureVSRes").GetComponent<TextMesh>().text = "-";
			// Concatenating with string.Empty turns the int score into text.
			node_tr.FindChild("FixtureHomeRes").GetComponent<TextMesh>().text = string.Empty + homeScore;
			node_tr.FindChild("FixtureAwayRes").GetComponent<TextMesh>().text = string.Empty + awayScore;
		} else {
			node_tr.FindChild("FixtureVSRes").GetComponent<TextMesh>().text = string.Empty;
			node_tr.FindChild("FixtureHomeRes").GetComponent<TextMesh>().text = string.Empty;
			node_tr.FindChild("FixtureAwayRes").GetComponent<TextMesh>().text = string.Empty;
		}
		
		Color tColor = new Color (1f, 1f, 1f);
		if(tID1 == Vars.ownCareerTID || tID2 == Vars.ownCareerTID) {
			tColor = new Color(1f, 1f, 0f);
		}
		node_tr.FindChild("FixtureHomeTeam").GetComponent<TextMesh>().color = tColor;
		node_tr.FindChild("FixtureAwayTeam").GetComponent<TextMesh>().color = tColor;
		node_tr.FindChild("FixtureVS").GetComponent<TextMesh>().color = tColor;
		node_tr.FindChild("FixtureVSRes").GetComponent<TextMesh>().color = tColor;
		node_tr.FindChild("FixtureHomeRes").GetComponent<TextMesh>().color = tColor;
		node_tr.FindChild("FixtureAwayRes").GetComponent<TextMesh>().color = tColor;
	}

	/// <summary>
	/// Simulates the current round in all four divisions; each calculateResult call also books the
	/// match into both teams' rows. Results go into the scoreN fields of the matching slots.
	/// Vars.score must already hold the own team's result, since calculateResult puts it in place
	/// of that pairing's simulated score. Vars.fixtureRound is read here, not advanced.
	/// </summary>
	public void CalculateAllResults() {
		Result score;
		for(int i = 0; i < 4; i++) {
			// Fixture slots are turned into nation ids through div, because calculateResult looks
			// up skills and rows by id.
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t1].id, div[i,fixtures[i,Vars.fixtureRound].t2].id);
			fixtures[i,Vars.fixtureRound].score1 = score.score1;
			fixtures[i,Vars.fixtureRound].score2 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t3].id, div[i,fixtures[i,Vars.fixtureRound].t4].id);
			fixtures[i,Vars.fixtureRound].score3 = score.score1;
			fixtures[i,Vars.fixtureRound].score4 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t5].id, div[i,fixtures[i,Vars.fixtureRound].t6].id);
			fixtures[i,Vars.fixtureRound].score5 = score.score1;
			fixtures[i,Vars.fixtureRound].score6 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t7].id, div[i,fixtures[i,Vars.fixtureRound].t8].id);
			fixtures[i,Vars.fixtureRound].score7 = score.score1;
			fixtures[i,Vars.fixtureRound].score8 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t9].id, div[i,fixtures[i,Vars.fixtureRound].t10].id);
			fixtures[i,Vars.fixtureRound].score9 = score.score1;
			fixtures[i,Vars.fixtureRound].score10 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t11].id, div[i,fixtures[i,Vars.fixtureRound].t12].id);
			fixtures[i,Vars.fixtureRound].score11 = score.score1;
			fixtures[i,Vars.fixtureRound].score12 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t13].id, div[i,fixtures[i,Vars.fixtureRound].t14].id);
			fixtures[i,Vars.fixtureRound].score13 = score.score1;
			fixtures[i,Vars.fixtureRound].score14 = score.score2;
			score = calculateResult(i,div[i,fixtures[i,Vars.fixtureRound].t15].id, div[i,fixtures[i,Vars.fixtureRound].t16].id);
			fixtures[i,Vars.fixtureRound].score15 = score.score1;
			fixtures[i,Vars.fixtureRound].score16 = score.score2;

			// Set once per division after all eight pairs, so ShowFixtures then shows scores for
			// the whole round.
			fixtures[i,Vars.fixtureRound].isPlayed = true;
		}
	}

	/// <summary>
	/// Simulates one match between nations tID1 and tID2 in division _div, then books it into both
	/// rows. Each attempt picks the attacking side with odds equal to its share of combined skill,
	/// and the attack scores with 50% chance. Example: skills 5 and 1 give skillt 6; tID1 attacks
	/// on rolls 1 to 5, so per attempt it expects 5/12 of a goal and tID2 1/12.
	/// </summary>
	private Result calculateResult(int _div, int tID1, int tID2) {
		Result score;
		score.score1 = 0;
		score.score2 = 0;
		int rnd;
		int tSkill = nationData [tID1].skill;
		int opSkill = nationData [tID2].skill;
		int skillt = tSkill + opSkill;
		if(Vars.timedGame) {
			// Timed mode runs a fixed number of attempts from the match length; integer division
			// turns 120 into 2 * 5 = 10 attempts and 90 into 1 * 5 = 5, and anything under 60
			// gives no attempts and a 0-0.
			for(int i = 0; i < (Vars.matchLength/60)*5; i++) {
				// Random.Range with int bounds excludes the maximum, so this rolls 1 to skillt;
				// every nation skill is at least 1, so skillt is at least 2.
				rnd = Random.Range (1, skillt + 1);
				if(rnd <= tSkill) {
					rnd = Random.Range(0,100);
					if(rnd < 50) {
						score.score1 += 1;
					}
				} else {
					rnd = Random.Range(0,100);
					if(rnd < 50) {
						score.score2 += 1;
					}
				}
			}
		} else {
			// Goal mode plays until one side reaches Vars.goalsRequiredToWin, so it cannot end
			// level; a value of 0 or less skips the loop and leaves 0-0.
			while(score.score1 < Vars.goalsRequiredToWin && score.score2 < Vars.goalsRequiredToWin) {
				rnd = Random.Range (1, skillt + 1);
				if(rnd <= tSkill) {
					rnd = Random.Range(0,100);
					if(rnd < 50) {
						score.score1 += 1;
					}
				} else {
					rnd = Random.Range(0,100);
					if(rnd < 50) {
						score.score2 += 1;
					}
				}
			}
		}
		
		// For the own team's match the simulated goals are replaced by Vars.score, with [0] as the
		// own team's goals and [1] as the opponent's, mapped onto whichever side the own team
		// holds.
		if(Vars.ownCareerTID == tID1) {
			score.score1 = Vars.score[0];
			score.score2 = Vars.score[1];
		}
		
		if(Vars.ownCareerTID == tID2) {
			score.score1 = Vars.score[1];
			score.score2 = Vars.score[0];
		}

		// Rows are found by id because slot positions differ from ids; if an id is not in the
		// table the index stays 0 and slot 0 receives that update.
		int t1_index = 0, t2_index = 0;

		for(int i = 0; i < 16; i++) {
			if(div[_div, i].id == tID1) {
				t1_index = i;
				break;
			}
		}
		for(int i = 0; i < 16; i++) {
			if(div[_div, i].id == tID2) {
				t2_index = i;
				break;
			}
		}

		// Both sides get one more match and their goals, then exactly one of win, loss or draw
		// applies. Example 2-1: tID1 gets w+1 and p+3, tID2 gets l+1; a 1-1 gives each side d+1
		// and p+1.
		div [_div, t1_index].a += 1;
		div [_div, t1_index].gf += score.score1;
		div [_div, t1_index].ga += score.score2;
		
		div [_div, t2_index].a += 1;
		div [_div, t2_index].gf += score.score2;
		div [_div, t2_index].ga += score.score1;
		
		if (score.score1 > score.score2) {
			div [_div, t1_index].w += 1;
			div [_div, t2_index].l += 1;
			div [_div, t1_index].p += 3;
		}
		
		if (score.score1 < score.score2) {
			div [_div, t2_index].w += 1;
			div [_div, t1_index].l += 1;
			div [_div, t2_index].p += 3;
		}
		
		if (score.score1 == score.score2) {
			div [_div, t1_index].d += 1;
			div [_div, t2_index].d += 1;
			div [_div, t1_index].p += 1;
			div [_div, t2_index].p += 1;
		}
		return score;
	}

	/// <summary>
	/// Finds the own team among the 16 slots of the current round in its division and writes the
	/// pairing into Vars with the own team always at index 0 and the opponent at 1, whichever slot
	/// it holds, then starts the match. If the own team is in none of the slots, teamIDs and
	/// teamNames keep their earlier values.
	/// </summary>
	public void setUpCareerMatch() {
		int _div = GetOwnDivision();
		// Pairs are (t1,t2), (t3,t4) and so on, so each slot is checked and its partner taken as
		// the opponent.
		if (div [_div, fixtures [_div, Vars.fixtureRound].t1].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t1].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t2].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t1].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t2].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t2].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t2].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t1].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t2].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t1].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t3].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t3].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t4].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t3].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t4].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t4].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t4].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t3].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t4].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t3].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t5].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t5].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t6].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t5].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t6].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t6].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t6].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t5].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t6].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t5].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t7].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t7].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t8].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t7].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t8].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t8].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t8].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t7].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t8].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t7].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t9].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t9].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t10].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t9].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t10].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t10].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t10].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t9].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t10].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t9].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t11].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t11].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t12].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t11].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t12].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t12].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t12].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t11].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t12].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t11].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t13].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t13].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t14].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t13].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t14].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t14].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t14].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t13].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t14].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t13].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t15].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t15].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t16].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t15].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t16].name;
		}
		
		if (div [_div, fixtures [_div, Vars.fixtureRound].t16].id == Vars.ownCareerTID) {
			Vars.teamIDs[0] = div [_div, fixtures [_div, Vars.fixtureRound].t16].id;
			Vars.teamIDs[1] = div [_div, fixtures [_div, Vars.fixtureRound].t15].id;
			Vars.teamNames[0] = div [_div, fixtures [_div, Vars.fixtureRound].t16].name;
			Vars.teamNames[1] = div [_div, fixtures [_div, Vars.fixtureRound].t15].name;
		}
		
		StartMatchClick ();
	}
	
	/// <summary>
	/// Clears the match score so the Match scene starts from 0-0, sets the computer side's skill
	/// from the opponent's nation in Vars.teamIDs[1], requests an interstitial ad and loads the
	/// Match scene. teamIDs must already be set, as setUpCareerMatch does.
	/// </summary>
	public void StartMatchClick() {
		Vars.score [0] = 0;
		Vars.score [1] = 0;
		Vars.AISkill = nationData [Vars.teamIDs [1]].skill;
		adsGameObject.RequestInterstital ();
		Application.LoadLevel ("Match");
	}

	/// <summary>
	/// Ends a season: ranks each division, exchanges the bottom three of each division with the top
	/// three of the one below, clears every row's counters, rebuilds the fixtures and saves. Work
	/// goes from the top division down, and each division is ranked before its own swaps, so moved
	/// teams never affect a ranking.
	/// </summary>
	public void newSeason() {
		// Ranks the top division into _div so rows 13 to 15 are its last three.
		sortDivision(0);

		//fix relegation
		int relID, relID2, relID3, proID, proID2, proID3;
		// relegate 3 bottom
		relID = _div[13].id;
		relID2 = _div[14].id;
		relID3 = _div[15].id;

		// promote 3 top from div2 
		sortDivision(1);
		// Top three of division index 1, ranked before any swap touches its table.
		proID = _div[0].id;
		proID2 = _div[1].id;
		proID3 = _div[2].id;

		//swap based on teamids
		swap (relID, proID, 1, 0);
		// Ranks pair off in order: 14th with 2nd and 16th with 3rd, as 13th with 1st above; the
		// pairing only decides which two slots exchange.
		swap (relID2, proID2, 1, 0);
		swap (relID3, proID3, 1, 0);

		//div2 relegation
		relID = _div[13].id;
		// _div still holds division index 1 as ranked before the swaps above, so these are its
		// bottom three from the finished season, not the teams just moved in.
		relID2 = _div[14].id;
		relID3 = _div[15].id;
		//div 3 promotion
		sortDivision(2);
		proID = _div[0].id;
		proID2 = _div[1].id;
		proID3 = _div[2].id;

		//swap based on teamids
		swap (relID, proID, 2, 1);
		swap (relID2, proID2, 2, 1);
		swap (relID3, proID3, 2, 1);

		//div 3 relegation
		relID = _div[13].id;
		// As above, _div holds division index 2 ranked before its swaps with the division above.
		relID2 = _div[14].id;
		relID3 = _div[15].id;
		// div 4 promotion
		sortDivision(3);
		proID = _div[0].id;
		proID2 = _div[1].id;
		proID3 = _div[2].id;

		//swap based on teamids
		swap (relID, proID, 3, 2);
		swap (relID2, proID2, 3, 2);
		swap (relID3, proID3, 3, 2);
		// new season forwards
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 16; j++) {
				div[i,j].a = 0;
				div[i,j].w = 0;
				div[i,j].d = 0;
				div[i,j].l = 0;
				div[i,j].gf = 0;
				div[i,j].ga = 0;
				div[i,j].p = 0;
			}
		}
		// CreateFixtures also rewinds Vars.fixtureRound to 0, and SaveCareer then stores the new
		// season.
		CreateFixtures();
		SaveCareer ();
	}

	/// <summary>
	/// Same ranking as the public SortDivision; newSeason reads its result from _div after each
	/// call.
	/// </summary>
	private void sortDivision(int divisionToShow) {
		for (int i = 0; i < 16; i++) {
			_div [i].name = div [divisionToShow, i].name;
			_div [i].id = div [divisionToShow, i].id;
			_div [i].a = div [divisionToShow, i].a;
			_div [i].w = div [divisionToShow, i].w;
			_div [i].d = div [divisionToShow, i].d;
			_div [i].l = div [divisionToShow, i].l;
			_div [i].gf = div [divisionToShow, i].gf;
			_div [i].ga = div [divisionToShow, i].ga;
			_div [i].p = div [divisionToShow, i].p;
			sijat [i] = 0;
		}

		for(int i = 0; i < 16; i++) {
			for(int j = i+1; j < 16; j++) {
				if(_div[i].p>_div[j].p) sijat[i]+=1;
				if(_div[i].p<_div[j].p) sijat[j]+=1;
				if(_div[i].p==_div[j].p){
					if(_div[i].gf-_div[i].ga>_div[j].gf-_div[j].ga) sijat[i]+=1;
					if(_div[i].gf-_div[i].ga<_div[j].gf-_div[j].ga) sijat[j]+=1;
					if(_div[i].gf-_div[i].ga==_div[j].gf-_div[j].ga){
						if(_div[i].gf>_div[j].gf) sijat[i]+=1;
						if(_div[i].gf<_div[j].gf) sijat[j]+=1;
						if(_div[i].gf==_div[j].gf){
							if(_div[i].name.CompareTo(_div[j].name)==-1) sijat[i]+=1;
							else sijat[j]+=1;
						}
					}
				}
			}
		}
		
		//sort based on sijat[]
		string tstr;
		int tn1, tn2, tn3, tn4, tn5, tn6, tn7, tn9, tn10;
		for (int i = 15; i > 0; i--)
		{
			for (int j = 0; j < i; j++)
			{
				if (sijat[j] < sijat[j+1])
				{
					tstr = _div[j].name;
					tn1 = _div[j].id;
					tn2 = _div[j].a;
					tn3 = _div[j].w;
					tn4 = _div[j].d;
					tn5 = _div[j].l;
					tn6 = _div[j].gf;
					tn7 = _div[j].ga;
					tn9 = _div[j].p; 
					tn10 = sijat[j];
					_div[j].name = _div[j+1].name;
					_div[j].id = _div[j+1].id;
					_div[j].a = _div[j+1].a;
					_div[j].w = _div[j+1].w;
					_div[j].d = _div[j+1].d;
					_div[j].l = _div[j+1].l;
					_div[j].gf = _div[j+1].gf;
					_div[j].ga = _div[j+1].ga;
					_div[j].p = _div[j+1].p;
					sijat[j] = sijat[j+1];
					_div[j+1].name = tstr;
					_div[j+1].id = tn1;
					_div[j+1].a = tn2;
					_div[j+1].w = tn3;
					_div[j+1].d = tn4;
					_div[j+1].l = tn5;
					_div[j+1].gf = tn6;
					_div[j+1].ga = tn7;
					_div[j+1].p = tn9;
					sijat[j+1] = tn10;
				}
			}
		}
	}

	/// <summary>
	/// Exchanges two teams between adjacent divisions by slot: relID's slot in the upper table
	/// proNewDiv receives proID, and proID's slot in the lower table relNewDiv receives relID. Only
	/// id and name change, with the name taken from nationData so it matches the id; other counters
	/// stay with the slot until newSeason clears them. An id that is not found leaves its position
	/// at 0, so slot 0 of that table is overwritten.
	/// </summary>
	private void swap(int relID, int proID, int relNewDiv, int proNewDiv) {
		int promotedTeamPosInRelDivision = 0;
		int releagatedTeamPosInProDivision = 0;
		
		// Finds where relID sits in the upper table proNewDiv.
		for (int i = 0; i < 16; i++) {
			if(div[proNewDiv,i].id == relID) {
				promotedTeamPosInRelDivision = i;
				break;
			}
		}
		
		// Finds where proID sits in the lower table relNewDiv.
		for (int i = 0; i < 16; i++) {
			if(div[relNewDiv,i].id == proID) {
				releagatedTeamPosInProDivision = i;
				break;
			}
		}

		div [proNewDiv, promotedTeamPosInRelDivision].id = proID;
		div [proNewDiv, promotedTeamPosInRelDivision].name = nationData [proID].name;
		div [relNewDiv, releagatedTeamPosInProDivision].id = relID;
		div [relNewDiv, releagatedTeamPosInProDivision].name = nationData [relID].name;
	}
}
