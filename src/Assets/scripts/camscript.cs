/*
 * Runs the endless runner as a state machine on the scene integer: menu, run reset, running,
 * paused, lost panel and play-again panel. The public g* methods, called from UI buttons, switch
 * states and toggle the panels. While running, a tile is spawned 8 units ahead of the last one,
 * and its hazard code is pushed through the four-slot tileID window. Each time the run distance
 * passes an 8-unit checkpoint, the oldest code is tested against the player's current action. A
 * failed test calls DieMe, which may offer a rewarded video; AdResult then either resumes through
 * the pause panel or moves on to the play-again screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class camscript : MonoBehaviour {
    public enum DeathMethod
    {
        dmNone,

        dmFallPlain,
        dmFallTemple,
        dmFallCave,
        dmFallFactory,

        dmFall,
        dmFallCroc,

        dmFallSpikesPlain,
        dmFallSpikesTemple,
        dmFallSpikesCave,
        dmFallLavaPlain,

        dmFallMonsterMouth,
        dmFallAcid,
        dmFallGears,
        dmLavaStream,
        dmRocksPlain,
        dmRocksCave,
        dmFencePlain,
        dmFenceTemple,
        dmSkulls,
        dmEvilLight,
        dmZombie,
        dmMonsterWallHole,
        dmGears,
        dmHotPipe,
        dmBall,
        dmAssembly,
        dmGasValve,
        dmDemonM,
        dmDemonF,
        dmDemon3
    };



    public enum GameTile
    {
        gtPlain,
        gtTemple,
        gtCave,
        gtFactory,
        gtTempleEnter,
        gtTempleExit,
        gtCaveEnter,
        gtCaveExit,
        gtFactoryEnter,
        gtFactoryExit
    };

    /// <summary>
    /// Values are powers of two. The hazard check compares getmyaction() against them both with !=
    /// and with &lt;, so their order matters: Jump &lt; Slide &lt; Attack &lt; Defend.
    /// </summary>
    public enum tAction
    {
        aNone = 1,
        aJump = 2,
        aSlide = 4,
        aAttack = 8,
        aDefend = 16
    };
	public GameObject[] smoke = new GameObject[6];
	/// <summary>
	/// Tile prefabs by index. The code stored in tileID usually equals the index, but pipe chambers
	/// 21-28 are stored as index plus 30, and a placed enemy replaces the code with 21-24, 31-34,
	/// 41-44, 59 or 60.
	/// </summary>
	public GameObject[] helltile = new GameObject[29];
	/// <summary>
	/// 0 menu, 1 run reset (passes straight to 2 in the same frame), 2 running, 3 paused, 4 lost
	/// panel, 5 play-again panel.
	/// </summary>
	public int scene;
	/// <summary>
	/// Spawns left before a rolled area change is honoured; it counts down once per spawn and is
	/// reset to 10 by each change.
	/// </summary>
	private int areacounter = 10;
	/// <summary>
	/// z at which the next tile is placed; it advances by 8 per spawn.
	/// </summary>
	public int nextpos = 24;
	/// <summary>
	/// apos value at which tileID[0] is next tested; it advances by 8 per test.
	/// </summary>
	private int nextcheck = 7;
	/// <summary>
	/// Hazard codes of the last four spawned tiles, oldest in slot 0, newest in slot 3.
	/// </summary>
	private int[] tileID = new int[4];
    public bool askquit = false;
    private bool dontputenemies;
    private bool dontputobstacles;
    /// <summary>
    /// Current area: 0 base, 1 fort, 2 the area opened by tile 5, 3 pipe.
    /// </summary>
    private int whattilesnow = 0;
    /// <summary>
    /// z of a spawn that must be a bare platform. It is set to nextpos+8 after any area change,
    /// obstacle or enemy roll, so a hazard tile is always followed by a harmless one.
    /// </summary>
    private int nextfreetile;
    public Sprite[] playagain = new Sprite[3];
    public Sprite[] diedpic = new Sprite[5];
    /// <summary>
    /// Index into playagain, rolled 0-2 at each run reset.
    /// </summary>
    private int playagainint;
    /// <summary>
    /// Index into diedpic (0-4), chosen by the hazard that failed.
    /// </summary>
    private int howdied;
    public GameObject demon1;
    public GameObject demon2;
    public GameObject zombie1;
    public GameObject zombie2;

    /// <summary>
    /// Exposes one slot of the tile window; i must be 0-3.
    /// </summary>
    public int tID(int i)
    {
        return tileID[i];
    }


    public int Distance = 0;
    public int Score = 0;
    /// <summary>
    /// Run distance; it is not written in this class, only compared with nextcheck and shown as the
    /// score.
    /// </summary>
    public float apos = 0;
    public int tpos = 0;
    public int tposr = 0;
    public float inpos = 0;
    public playerscr pscr;
    public Sprite[] logopic = new Sprite[5];
    private int clogo;
    private int fc;
    private int dist;
    public Animator linanim;
    public bool haswatched;
    public bool showresume;
    public bool showad = true;
    public GameObject adbtn;
    public GameObject mainpanel;
    public GameObject lostpanel;
    public GameObject againpanel;
    public GameObject pausepanel;
    public GameObject gamepanel;
    public Text scoretext;
    public Image firelogo;
    public Image deathimg;
    public Image againimg;

    private void pushback()
    {
        
    }
    private void placeBlock(int blocktype, bool free)
    {
        switch (blocktype)
        {
            case 0:
                break;
        }
    }
	/// <summary>
	/// Shows only the main panel, clears the tile window, sets up the three ad services and
	/// randomly hides smoke objects.
	/// </summary>
	void Start () {
        stat.cams = gameObject.GetComponent<camscript>();
        mainpanel.SetActive(true);
        lostpanel.SetActive(false);
        againpanel.SetActive(false);
        pausepanel.SetActive(false);
        gamepanel.SetActive(false);
		tileID[0] = 0;
		tileID[1] = 0;
		tileID[2] = 0;
		tileID[3] = 0;
		AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
		AdBuddizBinding.CacheAds();
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
		// The same zone id is later passed to IsV4VCAvailable and ShowV4VC.
		adcolonyad = "YOUR_ADCOLONY_ZONE_ID";
		AdColony.Configure("2.2","YOUR_ADCOLONY_APP_ID", new string[]{adcolonyad});
		for(int i=0;i<6;i++)
		{
			// Random.Range(0,3) yields 0, 1 or 2, so each smoke object is hidden with a
			// two-in-three chance.
			if (Random.Range(0,3)<=1)
			{
				smoke[i].SetActive(false);
			}
		}
	}


	/// <summary>
	/// Run resets left until the next interstitial is allowed.
	/// </summary>
	private int adcounter = 2;
	private string adcolonyad;
	/// <summary>
	/// Unity Ads placement used for both the readiness test and Show.
	/// </summary>
	private string adString = "rewardedVideoZone";
    void Update()
    {
		updategui();
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			// Escape pauses from every state except pause itself, where it quits.
			if (scene!=3)
			{
				gPause();
			}
			else
			{
				Application.Quit();
			}
		}
		switch (scene)
		{
		case 0:
			// fc counts 0-9, and clogo steps once each time fc reaches 9, so the menu logo sprite
			// changes every 10 frames and wraps from 4 back to 0.
			fc++;
			if (fc>=10)
			{
				fc = 0;
			}
			if ((clogo<5)&&(fc==9))
			{
				clogo++;
			}
			if (clogo>=5)
			{
				clogo = 0;
			}
            stat.DeathTime = false;
			break;
		
		// Resets all spawn and check state for a new run, then sets scene 2 so running starts in
		// the same frame.
		case 1:
            Time.timeScale = 1;
            stat.DeathTime = false;
			askquit = false;
			pscr.doscene1();
			tileID[0] = 0;
			tileID[1] = 0;
			tileID[2] = 0;
			tileID[3] = 0;
			whattilesnow = 0;
			nextpos = 24;
			nextfreetile = 0;
			areacounter = 10;
			nextcheck = 8;
            showresume= false;
            howdied = 0;
            playagainint = Random.Range(0,3);
			// Starting at 2, the first run leaves 1 and the second reaches 0, which arms showad
			// and resets to 3; after that every third run arms the interstitial shown in scene 5.
			adcounter--;
			if (adcounter<=0)
			{
				showad = true;
				adcounter = 3;
			}
			scene = 2;
			break;
		
		case 2:
			// A tile is spawned once the player's z is within 28 units of nextpos. At most one
			// spawns per frame.
			if (pscr.transform.position.z+28>=nextpos) 
			{
				
				if (areacounter>0)
				{
					areacounter--;
				}

				// Drops the oldest code; slot 3 is filled with r after this spawn is chosen.
				tileID[0] = tileID[1];
				tileID[1] = tileID[2];
				tileID[2] = tileID[3];



                int r = 0;
                // 0-5 gives a platform (60%), 6-7 an obstacle (20%), 8-9 an area change (20%). The
                // area change is honoured only when areacounter has reached 0, otherwise it
                // becomes a platform. Example: after a change sets 10, the tenth following spawn
                // counts down to 0 and is the first that can change area again.
                int rr = Random.Range(0, 10);
                if (rr >= 8)
                {
                    if (areacounter>0)
						rr=5;
                }
                // A spawn reserved as free is forced into the platform branch.
                if (nextfreetile == nextpos)
                {
                    rr = 5;
                }
                switch (rr)
                {
                    // Area change: from the base area it enters one of three areas, and from any
                    // other area it places the matching exit tile and returns to 0. Every change
                    // blocks enemies and obstacles on this tile.
                    default:
                        //area
                        if (whattilesnow == 0)
                        {
                            // Roll of 1 enters the fort (entry tile 9 or 11), 0 enters area 2
                            // through tile 5, and 2 enters the pipe through chamber 24.
                            int fort = Random.Range(0, 3);
                            if (fort == 1)
                            {
                                //fort
                                int forttype = Random.Range(0, 2);
                                if (forttype == 0)
                                {
                                    r = 9;
                                    GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                    hl.transform.Rotate(270, 90, 0);
                                }
                                else
                                {
                                    r = 11;
                                    GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                    hl.transform.Rotate(270, 90, 0);
                                }
                                dontputobstacles = true;
                                dontputenemies = true;
                                whattilesnow = 1;
                            }
                            else if (fort == 0)
                            {
                                r = 5;
                                GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                hl.transform.Rotate(270, -90, 0);
                                dontputobstacles = true;
                                dontputenemies = true;
                                whattilesnow = 2;
                            }
                            else
                            {
                                //pipe
                                int chamber = 24;
                                r = 54;
                                GameObject ppt = (GameObject)Instantiate(helltile[chamber], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                ppt.transform.Rotate(270, -90, 0);
                                dontputobstacles = true;
                                dontputenemies = true;
                                whattilesnow = 3;
                            }
                        }
                        else
                            if (whattilesnow == 1)
                            {
                                int fortt = Random.Range(0, 2);
                                if (fortt == 0)
                                {
                                    r = 10;
                                    GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                    hl.transform.Rotate(270, 90, 0);
                                }
                                else
                                {
                                    r = 12;
                                    GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                    hl.transform.Rotate(270, 90, 0);
                                }
                                dontputobstacles = true;
                                dontputenemies = true;
                                whattilesnow = 0;
                            }
                            else
                                if (whattilesnow == 3)
                                {
                                    int chamber = 25;
                                    r = 55;
                                    GameObject ppt = (GameObject)Instantiate(helltile[chamber], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                    ppt.transform.Rotate(270, -90, 0);
                                    dontputobstacles = true;
                                    dontputenemies = true;
                                    whattilesnow = 0;
                                }
                                else
                                {
                                    r = 6;
                                    GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                    hl.transform.Rotate(270, -90, 0);
                                    dontputobstacles = true;
                                    dontputenemies = true;
                                    whattilesnow = 0;
                                }
                        // Restarts the minimum gap before the next area change and reserves the
                        // following spawn as free.
                        areacounter = 10;
                        nextfreetile = nextpos + 8;
                        break;
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        //platform
                        if (whattilesnow == 0)
                        {
                            // Platform tile for the current area: 0-1 base, 13-15 fort, 3-4 area
                            // 2, chambers 21-23 (codes 51-53) in the pipe. None of these codes
                            // fails the check.
                            r = Random.Range(0, 2);
                            GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            hl.transform.Rotate(270, -90, 0);
                        }
                        if (whattilesnow == 1)
                        {
                            r = Random.Range(13, 16);
                            GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            hl.transform.Rotate(270, -90, 0);
                        }
                        if (whattilesnow == 2)
                        {
                            r = Random.Range(3, 5);
                            GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            hl.transform.Rotate(270, -90, 0);
                        }
                        if (whattilesnow == 3)
                        {
                            int chamber = Random.Range(21, 24);
                            r = chamber + 30;
                            GameObject ppt = (GameObject)Instantiate(helltile[chamber], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            ppt.transform.Rotate(270, -90, 0);
                            // Pipe platforms also block random obstacles, so in the pipe r is
                            // never replaced by an obstacle code.
                            dontputobstacles = true;
                        }
                        break;
                    case 6:
                    case 7:
                        //obstacle
                        if (whattilesnow == 0)
                        {
                            r = 2;
                            GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            hl.transform.Rotate(270, -90, 0);
                        }
                        if (whattilesnow == 1)
                        {
                            r = Random.Range(16, 19);
                            GameObject hl = (GameObject)Instantiate(helltile[r], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            hl.transform.Rotate(270, -90, 0);
                        }
                        if (whattilesnow == 2)
                        {
                            int chamber = Random.Range(7, 9);
                            r = chamber;
                            GameObject ppt = (GameObject)Instantiate(helltile[chamber], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            ppt.transform.Rotate(270, -90, 0);
                        }
                        if (whattilesnow == 3)
                        {
                            int chamber = Random.Range(26, 29);
                            r = chamber + 30;
                            GameObject ppt = (GameObject)Instantiate(helltile[chamber], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            // Chamber 27 is the only pipe obstacle rotated without the 270-degree
                            // x turn.
                            if (chamber != 27)
                            {
                                ppt.transform.Rotate(270, -90, 0);
                            }
                            else
                            {
                                ppt.transform.Rotate(0, -90, 0);
                            }
                        }
                        // The obstacle itself blocks extra enemies and obstacles here and reserves
                        // the next spawn as free.
                        dontputobstacles = true;
                        dontputenemies = true;
                        nextfreetile=nextpos+8;
                        break;
                }

                // Also covers a free spawn reached through the area branch, which leaves both
                // flags unset.
                if (nextfreetile == nextpos)
				{
					dontputenemies = true;
					dontputobstacles = true;
				}
                // One-in-four chance of an enemy when allowed. Enemies are not instantiated; the
                // four pooled objects are moved onto the tile.
                if ((Random.Range(0, 4) == 1) && (!dontputenemies))
                {
                    //Add enemy

                    dontputobstacles = true;
                    // 0 and 1 pick demon1 or demon2 in any area. 2 and 3 pick zombie1 or zombie2,
                    // but in the pipe they fall through to demon2.
                    switch (Random.Range(0,4))
                    {
                        case 0:
                            // y > 0 means the enemy is parked off track (demonscr moves it to y
                            // 1000) and free to reuse. If it is still in use, nothing is placed
                            // and r keeps the platform code.
                            if (demon1.transform.position.y > 0)
                            {
                                demon1.transform.position = new Vector3(0.0f, 0.0f, nextpos);
                                switch (whattilesnow)
                                {
                                    case 0:
                                        r = 23;
                                        break;
                                    case 1:
                                        r = 43;
                                        break;
                                    case 2:
                                        r = 33;
                                        break;
                                    case 3:
                                        r = 59;
                                        break;
                                }
                            }
                            break;
                        case 1:
                            if (demon2.transform.position.y > 0)
                            {
                                demon2.transform.position = new Vector3(0.0f, 0.0f, nextpos);
                                switch (whattilesnow)
                                {
                                    case 0:
                                        r = 24;
                                        break;
                                    case 1:
                                        r = 44;
                                        break;
                                    case 2:
                                        r = 34;
                                        break;
                                    case 3:
                                        r = 60;
                                        break;
                                }
                            }
                         break;
                        case 2:
                            if (whattilesnow == 3)
                            {
                                goto case 1;
                            }
                            if (zombie1.transform.position.y > 0)
                            {
                                zombie1.transform.position = new Vector3(0.0f, 0.0f, nextpos);
                                switch (whattilesnow)
                                {
                                    case 0:
                                        r = 21;
                                        break;
                                    case 1:
                                        r = 41;
                                        break;
                                    case 2:
                                        r = 31;
                                        break;
                                }
                        }
                            break;
                            default:
                            if (whattilesnow == 3)
                            {
                                goto case 1;
                            }
                            if (zombie2.transform.position.y > 0)
                            {
                                zombie2.transform.position = new Vector3(0.0f, 0.0f, nextpos);
                                switch (whattilesnow)
                                {
                                    case 0:
                                        r = 22;
                                        break;
                                    case 1:
                                        r = 42;
                                        break;
                                    case 2:
                                        r = 32;
                                        break;
                                }
                            }
                            break;
                    }
                    // Set even when no enemy was free, so the next spawn is still a bare platform.
                    nextfreetile = nextpos + 8;
                }
                else
                {
                    // Marking enemies as blocked here is what lets the obstacle roll below run;
                    // obstacles need dontputenemies true, so they appear only when no enemy roll
                    // happened.
                    dontputenemies = true;
                }
                // One-in-four chance, then only cases 0 and 1 of a 0-3 roll place anything, so
                // about one spawn in eight that qualifies gets a random obstacle.
                if ((Random.Range(0, 4) == 1)&&(!dontputobstacles)&&(dontputenemies))
                {
                    //Add obstacle
                    switch(Random.Range(0,4))
                    {
                        case 0:
                            GameObject aps = (GameObject)Instantiate(helltile[20], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                            aps.transform.Rotate(270, -90, 0);
                            nextfreetile = nextpos + 8;
                         switch (whattilesnow)
                        {
                            case 0: 
                                r = 20;
                                break;
                            case 1:
                                r = 40;
                                break;
                            case 2:
                                r = 30;
                                break;
                        }
                            break;
                        case 1:
                            GameObject gog;
                            // The base area uses prefab 19 (code 19). Other areas reuse prefab 20
                            // with code 40 in the fort or 30 in area 2.
                            if (whattilesnow == 0)
                            {
                                gog = (GameObject)Instantiate(helltile[19], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                r = 19;
                            }
                            else
                            {
                                gog = (GameObject)Instantiate(helltile[20], new Vector3(0.0f, 0.0f, nextpos), transform.rotation);
                                switch (whattilesnow)
                                {
                                    case 0:
                                        r = 20;
                                        break;
                                    case 1:
                                        r = 40;
                                        break;
                                    case 2:
                                        r = 30;
                                        break;
                                }
                            }
                            gog.transform.Rotate(270, -90, 0);
                            nextfreetile = nextpos + 8;
                            break;
                    }
                }
                // Stores the final code, after any enemy or obstacle override, as the newest entry
                // in the window.
                tileID[3] = r;
                // Flags apply to a single spawn and are cleared for the next one.
                dontputenemies = false;
                dontputobstacles = false;

                nextpos += 8;



            }
			// Checkpoints are 8 units apart like the tiles, so each check tests the oldest code in
			// the window.
			if (apos>=nextcheck)
			{
                int actn = pscr.getmyaction();
				// Codes 2, 8, 16-20, 30, 40, 56 and 57 need exactly a jump, and 7 and 58 exactly a
				// slide. Codes 21, 23, 24, 31, 33, 34, 41, 43, 44, 59 and 60 pass on slide, attack
				// or defend. 22, 32 and 42 pass only on attack or defend. Unknown codes always
				// pass.
				switch (tileID[0])
				{
                    default:
                        break;
                    case 2:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 7:
                        if (actn != (int)tAction.aSlide)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 8:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 16:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 17:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 18:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 19:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 20:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 21:
                        // With actn 2 (jump) on code 21, 2 < 4 fails with howdied 1. With actn 4
                        // (slide), 4 < 4 is false and the player survives.
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 1;
                            DieMe();
                        }
                        break;
                    case 22:
                        // Slide (4) is below aAttack (8), so sliding into this enemy kills; attack
                        // (8) or defend (16) passes.
                        if (actn < (int)tAction.aAttack)
                        {
                            howdied = 2;
                            DieMe();
                        }
                        break;
                    case 23:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 3;
                            DieMe();
                        }
                        break;
                    case 24:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 4;
                            DieMe();
                        }
                        break;
                    case 30:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 31:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 1;
                            DieMe();
                        }
                        break;
                    case 32:
                        if (actn < (int)tAction.aAttack)
                        {
                            howdied = 2;
                            DieMe();
                        }
                        break;
                    case 33:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 3;
                            DieMe();
                        }
                        break;
                    case 34:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 4;
                            DieMe();
                        }
                        break;
                    case 40:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 41:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 1;
                            DieMe();
                        }
                        break;
                    case 42:
                        if (actn < (int)tAction.aAttack)
                        {
                            howdied = 2;
                            DieMe();
                        }
                        break;
                    case 43:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 3;
                            DieMe();
                        }
                        break;
                    case 44:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 4;
                            DieMe();
                        }
                        break;
                    case 56:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 57:
                        if (actn != (int)tAction.aJump)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 58:
                        if (actn != (int)tAction.aSlide)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 59:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;
                    case 60:
                        if (actn < (int)tAction.aSlide)
                        {
                            howdied = 0;
                            DieMe();
                        }
                        break;

                }
				// DieMe has just set scene 4, and it has already read showresume to hide the ad
				// button after a resumed run. This clears showresume and forces haswatched true
				// when neither rewarded source is ready.
				if (scene==4)
				{
					if ((AdColony.IsV4VCAvailable(adcolonyad))||(UnityEngine.Advertisements.Advertisement.IsReady(adString)))
					{
						if (haswatched==false)
						{
							haswatched = false;
                            showresume = false;
						} 
						else
						{
							haswatched = true;
                            showresume = false;
						}
					}
					else
					{
						haswatched = true;
                        showresume = false;
					}
				}
				
                // Advances even after a death, so a run resumed by an ad does not retest the tile
                // that killed the player.
                nextcheck += 8;
			}
			
			break;


		
		case 3:
			break;
		
		case 4:
			// Keeps an integer copy of the distance while the lost panel is up.
			if (apos>0)
			{
				dist = (int)apos;
			}
			break;


		case 5:
            
			break;
		default:
			break;

		}
    }

    /// <summary>
    /// Shows a rewarded video, randomly preferring Unity Ads or AdColony and falling back to the
    /// other when the first is not ready. The outcome reaches the game only through AdResult.
    /// </summary>
    private bool PlayUnityVideoAd()
    {

        int rnd = Random.Range(0, 2);
        switch (rnd)
        {
            case 0:
                if (UnityEngine.Advertisements.Advertisement.IsReady(adString))
                {
                    bool resultBool = true;

                    // The callback maps Finished to success, and Skipped or Failed to failure,
                    // then calls AdResult with an amount of 1.
                    UnityEngine.Advertisements.Advertisement.Show(adString, new UnityEngine.Advertisements.ShowOptions
                    {
                        resultCallback = result =>
                        {
                            switch (result)
                            {
                                case UnityEngine.Advertisements.ShowResult.Finished:
                                    resultBool = true;
                                    break;
                                case UnityEngine.Advertisements.ShowResult.Skipped:
                                    resultBool = false;
                                    break;
                                case UnityEngine.Advertisements.ShowResult.Failed:
                                    resultBool = false;
                                    break;
                            }
                            AdResult(resultBool, string.Empty, 1);
                        }
                    });
                    // resultBool is read when Show returns; gAd ignores this value and relies on
                    // AdResult.
                    return resultBool;
                }
                else if (AdColony.IsV4VCAvailable(adcolonyad))
                {
                    AdColony.ShowV4VC(false, adcolonyad);
                    // AdResult has the (bool, string, int) shape used for the AdColony result
                    // handler; this branch returns false whatever the outcome.
                    AdColony.OnV4VCResult = AdResult;
                }
                break;
            case 1:
                if (AdColony.IsV4VCAvailable(adcolonyad))
                {
                    AdColony.ShowV4VC(false, adcolonyad);
                    AdColony.OnV4VCResult = AdResult;
                }
                else if (UnityEngine.Advertisements.Advertisement.IsReady(adString))
                {
                    bool resultBool = true;

                    UnityEngine.Advertisements.Advertisement.Show(adString, new UnityEngine.Advertisements.ShowOptions
                    {
                        resultCallback = result =>
                        {
                            switch (result)
                            {
                                case UnityEngine.Advertisements.ShowResult.Finished:
                                    resultBool = true;
                                    break;
                                case UnityEngine.Advertisements.ShowResult.Skipped:
                                    resultBool = false;
                                    break;
                                case UnityEngine.Advertisements.ShowResult.Failed:
                                    resultBool = false;
                                    break;
                            }
                            AdResult(resultBool, string.Empty, 1);
                        }
                    });
                    return resultBool;
                }
                break;

        }

        // Also reached when neither source is ready, in which case AdResult is never called and
        // the lost panel stays as it is.
        return false;
    }

    /// <summary>
    /// Success sets showresume and goes to the pause panel through gPause, which overrides scene 4
    /// with 3, so the player resumes with gResume. Failure goes straight to the play-again panel.
    /// </summary>
    private void AdResult(bool success, string name, int amount)
    {
        if (success == true)
        {
            stat.DeathTime = false;
            RenderSettings.ambientIntensity = 0.9f;
            scene = 4;
            showresume = true;
            gPause();
            haswatched = true;
        }
        else
        {
            pscr.doscene4();
            stat.DeathTime = true;
            scene = 5;
            mainpanel.SetActive(false);
            lostpanel.SetActive(false);
            againpanel.SetActive(true);
            pausepanel.SetActive(false);
            gamepanel.SetActive(false);
        }
    }


            /// <summary>
            /// Stops time, shows the lost panel with the integer distance and the death picture
            /// chosen by howdied. The ad button is offered only when a rewarded source is ready and
            /// this run has not already been resumed by an ad.
            /// </summary>
            public void DieMe()
            {
            scene = 4;
            Time.timeScale = 0;
            mainpanel.SetActive(false);
            lostpanel.SetActive(true);
            againpanel.SetActive(false);
            pausepanel.SetActive(false);
            gamepanel.SetActive(false);
            // apos is truncated, so 37.9 shows as 37.
            scoretext.text = ((int)apos).ToString();
            deathimg.sprite = diedpic[howdied];
            againimg.sprite = playagain[playagainint];
            // haswatched true hides the ad button; it is cleared only when an ad is available,
            // then set again if showresume is true.
            haswatched = true;
            if ((AdColony.IsV4VCAvailable(adcolonyad)) || (UnityEngine.Advertisements.Advertisement.IsReady(adString)))
                haswatched=false;
            if (showresume)
                haswatched=true;
            adbtn.SetActive(!haswatched);
            }





        /// <summary>
        /// Button handler; any result arrives later through AdResult.
        /// </summary>
        public void gAd()
            {
            PlayUnityVideoAd();
        }

            /// <summary>
            /// Skips the rewarded video and moves to the play-again panel (scene 5), where
            /// updategui may show an interstitial.
            /// </summary>
            public void gDontAd()
            {
            stat.DeathTime = true;
            scene = 5;
            mainpanel.SetActive(false);
            lostpanel.SetActive(false);
            againpanel.SetActive(true);
            pausepanel.SetActive(false);
            gamepanel.SetActive(false);
            }

            /// <summary>
            /// Starts a new run. Scene 1 resets the tile state on the next Update, which also
            /// restores timeScale to 1.
            /// </summary>
            public void gAgain()
            {
            stat.DeathTime = false;
            scene = 1;
            pscr.doscene1();
            mainpanel.SetActive(false);
            lostpanel.SetActive(false);
            againpanel.SetActive(false);
            pausepanel.SetActive(false);
            gamepanel.SetActive(true);
            }

            public void gExit()
            {
            Application.Quit();
            }

            /// <summary>
            /// Starts a run from the menu, restoring time since a pause may have stopped it.
            /// </summary>
            public void gRun()
            {
            stat.DeathTime = false;
            scene = 1;
            Time.timeScale = 1;
            mainpanel.SetActive(false);
            lostpanel.SetActive(false);
            againpanel.SetActive(false);
            pausepanel.SetActive(false);
            gamepanel.SetActive(true);
            }

            /// <summary>
            /// Returns to running without resetting tiles, so the run continues from the current
            /// window and checkpoint.
            /// </summary>
            public void gResume()
            {
            stat.DeathTime = false;
            scene = 2;
            Time.timeScale = 1;
            mainpanel.SetActive(false);
            lostpanel.SetActive(false);
            againpanel.SetActive(false);
            pausepanel.SetActive(false);
            gamepanel.SetActive(true);
            if (linanim)
                linanim.CrossFade("actionrun1", 0.2f);
            }

            /// <summary>
            /// Also used after a successful rewarded video, which is why it leaves DeathTime false.
            /// </summary>
            public void gPause()
            {
            stat.DeathTime = false;
            scene = 3;
            Time.timeScale = 0;
            mainpanel.SetActive(false);
            lostpanel.SetActive(false);
            againpanel.SetActive(false);
            pausepanel.SetActive(true);
            gamepanel.SetActive(false);
			}

            /// <summary>
            /// Acts only in the menu, where it draws the current logo frame, and in scene 5, where
            /// it shows one interstitial per arming of showad.
            /// </summary>
            public void updategui()
            {
            switch (scene)
            {
                case 0:
                    if (firelogo)
                    {
                    firelogo.sprite = logopic[clogo];
                    }
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
					// showad is cleared only once an ad is actually shown, so it stays armed until
					// the interstitial is ready.
					if ((showad)&&(AdBuddizBinding.IsReadyToShowAd()))
					{
						AdBuddizBinding.ShowAd();
						showad = false;
					}
                    break;
                default:
                    break;
            }
        }

}
