/*
 * Runs one shooting stage. It loads the saved weapon and stage from PlayerPrefs, scatters scenery,
 * spawns zombies on a timer, and turns mouse input into aimed raycast shots with a clip and a
 * reload cycle. Hit objects are told of damage by SendMessage, and other objects report back
 * through Damige, ZomKill, PeoKill and PeopleGoal. Those handlers change pHp and zombieKill, which
 * drive the spawn delay, Level, civilian spawns and the win or loss path through EndMenuTime.
 * OnGUI draws kills, ammo, scope and HP from the same fields, and the end menu once endMenuOn is
 * set.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour {


    /// <summary>
    /// Set only in ZomKill, stepping from 1.0 up to 1.8 as the kill count reaches 20, 40, 60 and
    /// 80.
    /// </summary>
    public float Level = 1.0f;
    
    private BannerView bannerView;
    private GUIText txtMsg;

    //MainGame
    public GUISkin skin;
    public Texture2D texture_Damige;
    public GameObject DamigeGUI;
    private int Stage=0;
    private int zombieKill=0;
    private int gold=0;
    //Weapon
    private int weaponNum = 0;

    //UIControl
    private int MaxHp = 100;
    /// <summary>
    /// Damige takes 10, PeoKill takes 20 and PeopleGoal gives back 20 up to MaxHp. At 0 or below,
    /// Update stops aiming and firing, and ZombieMaker stops spawning.
    /// </summary>
    private int pHp=100;
    /// <summary>
    /// Screen sizes are read once, when the component is created, so these fields keep the
    /// resolution of that moment.
    /// </summary>
    private int hight = Screen.height;
    /// <summary>
    /// 16% of screen height, e.g. 160 px on a 1000 px screen. RotateGun, FireGun and the scope
    /// drawing in OnGUI all shift the aim upward by it.
    /// </summary>
    private float hightFor = Screen.height * 0.16f;

    /// <summary>
    /// Half the screen size. Every OnGUI rectangle is laid out as a multiple of these two values.
    /// </summary>
    private int widthCnt=(int)Screen.width/2;
    private int hightCnt=(int)Screen.height/2;

    /// <summary>
    /// Width of a full HP bar, 30% of screen width. OnGUI shrinks it in proportion to pHp.
    /// </summary>
    private float barHp=Screen.width*0.3f;

    //Sound
    public Transform paush_main;
    public AudioClip sndGun;
    public AudioClip sndStage;
    public AudioClip sndOver;
    //Bullet
    public Transform spPoint;
    public GameObject Bullet;
    public GameObject FireImpect;

    /// <summary>
    /// Clip and timing defaults that Awake overwrites for the chosen weapon. gunnextTime is the
    /// minimum number of seconds between shots, and relodeTime is the reload length.
    /// </summary>
    private int bulletCount=8;
    private int bulletCountTotal=8;
    private float gunnextTime=0.25f;
    private float relodeTime=1f;
    /// <summary>
    /// NonSerialized, so no saved Inspector value applies. Only the per-weapon value set in Awake
    /// is used.
    /// </summary>
    [System.NonSerialized]
    public int GM_bulletDamige = 10;

    //Weapon
    private GameObject weapon_Folder;
    /// <summary>
    /// Awake copies in the chosen weapon's object and clips, so Update and FireGun play its shot
    /// and reload animations without checking weaponNum.
    /// </summary>
    private AnimationClip weapon_Fshot;
    private AnimationClip weapon_FRelode;
    public GameObject weapon1;
    public AnimationClip weapon1_shot;
    public AnimationClip weapon1_Relode;

    public GameObject weapon2;
    public AnimationClip weapon2_shot;
    public AnimationClip weapon2_Relode;

    public GameObject weapon3;
    public AnimationClip weapon3_shot;
    public AnimationClip weapon3_Relode;

    /// <summary>
    /// gunTime is the earliest Time.time for the next shot and relodeAction the time a reload
    /// finishes. reloadBool stays true during a reload, so the reload start runs once.
    /// </summary>
    private float gunTime=0;
    private float relodeAction=0;
    private bool reloadBool;
    //End
    private bool paush_mainOn;
    
    //Zombie
    public float nextTime=0.5f;
    /// <summary>
    /// Kill count at which the next civilian appears. MakeStage loads it from the stage data, and
    /// ZomKill doubles it after each civilian.
    /// </summary>
    private int peoplenext=8;
    private int zombieSR=5;
    private Vector3 spawnPos;
    public GameObject Prefab_zom1;
    public GameObject Prefab_zom2;
    public GameObject Prefab_zom3;
    public GameObject Prefab_zom4;
    public GameObject Prefab_zom5;
    /// <summary>
    /// Prefab picked by ZombieMaker on each pass. It keeps its previous value on passes where iz is
    /// 0.
    /// </summary>
    private GameObject Prefab_zomAll;


    public GameObject Prefab_people;

    /// <summary>
    /// zombieTotalOld holds the stage's monster count, and it is also the kill count that clears
    /// the stage.
    /// </summary>
    private int zombieTotal;
    private int zombieTotalOld;
    private float zombieDelay = 0;

    private int HightStage=1;
    //test
    public GameObject obj_textPlan01;
    public GameObject obj_warmTree;


    private int currentStage=1;
    private int currentGun=1;
    //End
    private bool endMenuOn=false;
    /// <summary>
    /// 0 while playing, 1 after a clear, 2 after a loss. OnGUI shows the matching banner, and
    /// ZombieMaker spawns only while it is 0.
    /// </summary>
    private int gameOverT=0;
    private int[] monsterM;
    public Sys_FadeControl fader;

    /// <summary>
    /// Unity runs Awake before Start, so the weapon stats and the fader exist before Start fades
    /// the screen and MakeStage logs the damage.
    /// </summary>
    void Awake()
    {
        // Keeps the device awake and hides the system cursor, since OnGUI draws a scope texture at
        // the pointer instead.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.showCursor = false;
        
        //Load
        currentGun = PlayerPrefs.GetInt("currentGun", 1);
        // currentGun comes from PlayerPrefs and defaults to 1. The values 1 to 3 choose a weapon
        // below.
        weaponNum = currentGun;
        //BulletEmp
        FireImpect.renderer.enabled = false;

        // Each case turns on that weapon's model and sets clip size, fire interval, reload time
        // and damage. For example, weapon 1 holds 30 rounds, fires once per 0.14 s and deals 20.
        switch (weaponNum)
        {
                case 1:
                    weapon1.SetActive(true);
                    bulletCount = 30;
                    bulletCountTotal = 30;
                    gunnextTime = 0.14f;
                    relodeTime = 1f;
                    GM_bulletDamige = 20;
                    weapon_Folder = weapon1;
                    weapon_Fshot = weapon1_shot;
                    weapon_FRelode = weapon1_Relode;
                break;
                case 2:
                    weapon2.SetActive(true);
                    bulletCount = 8;
                    bulletCountTotal = 8;
                    gunnextTime = 0.4f;
                    relodeTime = 1f;
                    GM_bulletDamige = 100;
                    weapon_Folder = weapon2;
                    weapon_Fshot = weapon2_shot;
                    weapon_FRelode = weapon2_Relode;
                break;
            case 3:
                    weapon3.SetActive(true);
                    // Weapon 3 starts with 7 rounds loaded, but each reload in Update refills it
                    // to bulletCountTotal, which is 5.
                    bulletCount = 7;
                    bulletCountTotal = 5;
                    gunnextTime = 0.5f;
                    relodeTime = 1f;
                    GM_bulletDamige = 50;
                    weapon_Folder = weapon3;
                    weapon_Fshot = weapon3_shot;
                    weapon_FRelode = weapon3_Relode;
                break;
        }


        // The fader is added here at runtime and replaces any value assigned in the Inspector.
        fader = gameObject.AddComponent<Sys_FadeControl>();
	}


    // Use this for initialization
    void Start () 
    {
        // Gives fader.fade 3 seconds, opaque black as the first colour and transparent black as
        // the second.
        FadeBlack(0f, 0f, 0f, 1f);
        //Load
        this.MakeStage();

        // Requests a top-of-screen banner with the Google Mobile Ads API, using the ad unit string
        // as written.
        bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);   
    }
    /// <summary>
    /// FadeBlack and FadeRed both build the first colour from their arguments and use a 3-second
    /// fade. They differ only in the second colour: transparent black, or half-transparent dark red
    /// (0.5, 0, 0, 0.5).
    /// </summary>
    private void FadeBlack(float red, float blue, float green, float alpa)
    {
        fader.fade(3f, new Color(red, blue, green, alpa), new Color(0f, 0f, 0f, 0f));
    }
    private void FadeRed(float red, float blue, float green, float alpa)
    {
        fader.fade(3f, new Color(red, blue, green, alpa), new Color(0.5f, 0f, 0f, 0.5f));
    }

	private void MakeStage()
    {
        // currentStage defaults to 1 and indexes both CsStage tables, so each table needs an entry
        // at that index.
        currentStage = PlayerPrefs.GetInt("currentStage", 1);
        monsterM=CsStage.monsterM[currentStage];
        int[] SM = CsStage.stageM[currentStage];

        // The stage row's length is the kill goal. For example, a row of 20 entries clears the
        // stage on the 20th kill.
        zombieTotalOld=monsterM.Length;
        Debug.Log(zombieTotalOld);
        Debug.Log("GM_bulletDamige"+GM_bulletDamige);

        // SM[3] is the spawn delay until the first kills shorten it, and SM[4] is the kill count for
        // the first civilian.
        zombieDelay=SM[3];
        peoplenext=SM[4];
        Debug.Log(currentStage+" stage");
        
            float addXPos = 1f;
            float addZPos = 1f;
            float addYPos = 1f;
            float rot = 1f;

            // Integer Random.Range leaves out its upper bound, so x is -4 to 3, z is 5 to 11 and
            // the yaw is -30 to 29 degrees. The two later placements use the same pattern with
            // their own ranges.
            addXPos = Random.Range(-4, 4);
            addZPos = Random.Range(5, 12);
            rot = Random.Range(-30, 30);
            Instantiate(obj_textPlan01, new Vector3(addXPos, 0, addZPos), Quaternion.Euler(0, rot, 0));

            addXPos = Random.Range(-4, 4);
            addZPos = Random.Range(4, 20);

            rot = Random.Range(-30, 30);
            Instantiate(obj_textPlan01, new Vector3(addXPos, 0, addZPos), Quaternion.Euler(0, rot, 0));

            addXPos = Random.Range(-4, 4);
            addZPos = Random.Range(6, 23);
            rot = Random.Range(-30, 30);
            Instantiate(obj_warmTree, new Vector3(addXPos, 0, addZPos), Quaternion.Euler(0, rot, 0));

        // Runs for the rest of the scene. It waits 2 seconds before its first spawn.
        StartCoroutine("ZombieMaker");
    }

	// Update is called once per frame
	void Update () {

        //Pause
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape shows the pause object, stops the music and sets timeScale to 0. That freezes
            // Time.time, and with it the gun and reload timers and every WaitForSeconds in the
            // coroutines.
            paush_main.gameObject.SetActive(true);
            paush_mainOn = true;
            audio.Stop();
            Time.timeScale = 0f;
        }
        //paushOut
        if (paush_mainOn)
        {
            return;
        }
        //Play

        //Player Death
        if (pHp>0)
        {

            // Aiming, reloading and firing all happen only while pHp is above 0.
            RotateGun();
            //Reload
            if (bulletCount<=0)
            {
                // Example: the clip empties at t=10 with relodeTime 1. relodeAction becomes 11 and
                // the reload animation plays once. The first frame after t=11 refills the clip.
                // The fire check below needs bulletCount above 0, so shooting waits until then.
                if (!reloadBool)
                {
                    reloadBool = true;
                    relodeAction = Time.time + relodeTime;
                    weapon_Folder.animation.Play(weapon_FRelode.name);
                }
                if (relodeAction<Time.time)
                {
                    bulletCount = bulletCountTotal;
                    reloadBool = false;
                }
            }
            //Fire
            if (Input.GetMouseButton(0) && bulletCount>0)
            {
                // Limits the fire rate while the button is held. At 0.14 s per shot that is at
                // most about 7 shots a second. gunTime moves forward even when the ray misses.
                if (gunTime < Time.time)
                {
                    FireGun();
                    gunTime = Time.time + gunnextTime;
                }
            }
        
        }
    }

    //Zombie Spawn
    IEnumerator ZombieMaker()
    {

        // A 2-second grace period before the first zombie.
        yield return new WaitForSeconds(2.0f);


        int iz=0;

        while (true)
        {
            // Integer Random.Range(0, 3) returns 0, 1 or 2. A 0 spawns nothing on this pass, 1
            // picks Prefab_zom1 and 2 picks Prefab_zom2.
            iz = Random.Range(0, 3);

            Debug.Log(iz);

            // Spawn x is -6 to 5 and z is 23 or 24. ZomKill reuses spawnPos as the civilian spawn
            // point.
            float addXPos = Random.Range(-6, 6);
            float addZPos = Random.Range(23, 25);
            spawnPos = new Vector3(addXPos, 0, addZPos);

            


            switch (iz)
            {
                case 0:
                   
                    break;
                case 1:
                    Prefab_zomAll = Prefab_zom1;
                    break;
                case 2:
                    Prefab_zomAll = Prefab_zom2;
                    break;
                case 3:
                    Prefab_zomAll = Prefab_zom3;
                    break;
                case 4:
                    Prefab_zomAll = Prefab_zom4;
                    break;
                case 5:
                    Prefab_zomAll = Prefab_zom5;
                    break;
                    


            }

            //Delay Limited
            switch (zombieKill)
            {
                    // The delay changes only on a pass that finds zombieKill exactly at one of
                    // these counts, and otherwise keeps its last value. Case 0 restores the
                    // stage's opening delay. For example, from 10 kills the gap is 3.2 s until a
                    // pass sees 20.
                    case 0:
                    {
                        zombieDelay = CsStage.stageM[currentStage][3];
                        break;
                    }
                    case 5:
                    {
                        zombieDelay = 3.5f;
                        break;
                    }
                    case 10:
                    {
                        zombieDelay = 3.2f;
                        break;
                    }
                    case 20:
                    {
                        zombieDelay = 2.9f;
                        break;
                    }
                    case 30:
                    {
                        zombieDelay = 2.7f;
                        break;
                    }
                    case 40:
                    {
                        zombieDelay = 2.3f;
                        break;
                    }
                    case 50:
                    {
                        zombieDelay = 2f;
                        break;
                    }
                    case 60:
                    {
                        zombieDelay = 1.7f;
                        break;
                    }
                    case 70:
                    {
                        zombieDelay = 1.4f;
                        break;
                    }
            }

            // The wait comes before the spawn, so a stage end during the wait blocks that spawn.
            // The loop itself never exits.
            yield return new WaitForSeconds(zombieDelay);
            if (pHp > 0 && gameOverT == 0 && iz>0)
            {
                Instantiate(Prefab_zomAll, spawnPos, Quaternion.identity);
            }//eo Player Death
        }//eowhile
    }
    //eoZombie Spawn
    //Player
    void RotateGun()
    {
        // Clamps the pointer to the screen, lifts it by hightFor and sets z to 100, the depth for
        // ScreenToWorldPoint. This object is then turned toward that world point.
        Vector3 mousePos = Input.mousePosition;
        mousePos.x = Mathf.Clamp(mousePos.x, 0, Screen.width);
        mousePos.y = Mathf.Clamp(mousePos.y + hightFor, 0, Screen.height);
        mousePos.z = 100;
        Vector3 dir = Camera.main.ScreenToWorldPoint(mousePos);
        transform.LookAt(dir);


    }
    void FireGun()
    {
        RaycastHit hit;
        Vector3 mousePos = Input.mousePosition;
        // The ray starts hightFor - 40 px above the pointer, e.g. 120 px on a 1000 px screen.
        // OnGUI draws the 80 px scope hightFor above the pointer, so the ray passes through the
        // scope's centre.
        mousePos.y += hightFor - 40;
        Ray ray = Camera.main.ScreenPointToRay(mousePos);

        // Only a ray that hits a collider spends a round, shows the flash, plays the shot
        // animation and deals damage.
        if (Physics.Raycast(ray, out hit))
        {
            //Fire action
            bulletCount = bulletCount - 1;
            //FireEmp
            int FireImpectType;
            // Range(1, 3) gives 1 or 2, which loads texture Fire1 or Fire2 from Resources. The
            // flash also turns 90 degrees on each shot.
            FireImpectType = Random.Range(1, 3);
            FireImpect.transform.Rotate(Vector3.forward * 90);
            FireImpect.renderer.material.mainTexture = Resources.Load("Fire" + FireImpectType) as Texture2D;
            FireImpect.renderer.enabled = true;
            weapon_Folder.animation.Play(weapon_Fshot.name);
            //Check
            CheckTarget(hit);
            // FireEmp hides the flash again 0.02 s later.
            Invoke("FireEmp", 0.02f);

        }
    }
    void CheckTarget(RaycastHit hit)
    {
        // Zombie and People targets both receive ZomDamige, and BaseObj targets receive
        // BaseDamige, which Obj_warmEgg and Obj_warmTree handle. Other tags are ignored.
        // DontRequireReceiver means a target without the method raises no error.
        switch (hit.transform.tag.ToString())
        {
            case "Zombie":
                hit.transform.SendMessage("ZomDamige", SendMessageOptions.DontRequireReceiver);
                break;
            case "People":
                hit.transform.SendMessage("ZomDamige", SendMessageOptions.DontRequireReceiver);
                break;
            case "BaseObj":
                hit.transform.SendMessage("BaseDamige", SendMessageOptions.DontRequireReceiver);
                break;
            default:
                break;
        }
    }
    void FireEmp()
    {
        FireImpect.renderer.enabled = false;
    }
    //EoFrieGun
    void Damige()
    {
        // Each call costs 10 HP, fades from a red tint, and sends DamigeAction to DamigeGUI. HP at
        // or below 0 starts EndMenuTime, and otherwise the device vibrates.
        pHp = pHp - 10;
        this.FadeBlack(0.7f, 0f, 0f, 0.3f);
        DamigeGUI.SendMessage("DamigeAction", SendMessageOptions.DontRequireReceiver);
        if (pHp <= 0)
        {
            StartCoroutine("EndMenuTime");
        }
        else
        {
            Handheld.Vibrate();
        }
    }
    //Zombie
    void ZomKill()
    {
        // zombieKill rises by one per call, so each Level threshold matches exactly once.
        zombieKill++;
        switch (zombieKill)
        {
            case 20:
                Level = 1.2f;
                break;
            case 40:
                Level = 1.4f;
                break;
            case 60:
                Level = 1.6f;
                break;
            case 80:
                Level = 1.8f;
                break;
        }


        // Civilians appear at doubling kill counts. With SM[4] = 5 that is 5, 10, 20 and 40 kills,
        // each at the most recent zombie spawn point.
        if (zombieKill == peoplenext)
        {
            Instantiate(Prefab_people, spawnPos, Quaternion.identity);
            peoplenext = peoplenext + peoplenext;
        }
        // The stage's monster count cleared: StageClear, and EndMenuTime unlocks the next stage.
        if (zombieKill == zombieTotalOld)
        {
            gameOverT = 1;
            StartCoroutine("EndMenuTime");
        }

    }
    //People
    void PeoKill()
    {
        // A civilian loss costs 20 HP, with no fade or vibration. Reaching 0 starts the same end
        // sequence as Damige.
        pHp = pHp - 20;
        if (pHp <= 0)
        {
            StartCoroutine("EndMenuTime");
        }
    }
    void PeopleGoal()
    {
        // Restores 20 HP, capped at MaxHp. For example, 90 becomes 110 and is cut back to 100.
        pHp = pHp + 20;
        if (pHp > MaxHp)
        {
            pHp = MaxHp;
        }
    }
    //EndMenu
    IEnumerator EndMenuTime()
    {
        
        // WaitForSeconds uses scaled time, so this delay stops while the game is paused.
        yield return new WaitForSeconds(3f);
        if (pHp <= 0)
        {
            gameOverT = 2;
            FadeRed(0.5f, 0f, 0f, 0.5f);
        }
        else if (pHp > 0)
        {
            //StageSelect
            int HightStage=Title.HightStage;
            // Title.HightStage is read as the highest unlocked stage. Clearing that stage or a
            // later one saves one more under HightStage, and clearing an earlier stage saves
            // nothing.
            if (currentStage >= HightStage)
            {
                HightStage++;
                UnityEngine.PlayerPrefs.SetInt("HightStage", HightStage);
            }
        }


        // Two more seconds pass before the end menu shows.
        yield return new WaitForSeconds(2f);
        endMenuOn = true;
    }

	void OnGUI()
    {
        GUI.skin = skin;

        bool bTest=false;
        //Game UI
        string strScore = "<size=  160 ><color='white'>##</color></size>";
        // Rich-text size and colour template, with "##" replaced by the text to display.
        strScore = strScore.Replace("##", "Kill:" + zombieKill);
        GUI.Label(new Rect(5, 1, widthCnt, hightCnt*0.5f), strScore);

        string strBullet = "<size=  120 ><color='white'>##</color></size>";
        // Shows "Reload" instead of a count while the clip is empty, which is also when Update
        // reloads.
        if (bulletCount>0)
        {
            strBullet = strBullet.Replace("##", "" + bulletCount);
        }
        else
        {
            strBullet = strBullet.Replace("##", "Reload");
        }
        GUI.Label(new Rect(widthCnt*1.7f, 1, widthCnt*0.5f, hightCnt*0.4f), strBullet);

        if (!paush_mainOn)
        {
            //Scope Target UI
            float posXScaoe = Input.mousePosition.x - 40;
            // GUI y counts down from the top, while Input.mousePosition y counts up from the
            // bottom. So y is flipped with hight and then raised by hightFor, and the -40 on x
            // centres the 80 px texture on the pointer.
            float posZScaoe = (hight - Input.mousePosition.y) - hightFor;
            GUI.DrawTexture(new Rect(posXScaoe, posZScaoe, 80, 80), Resources.Load("scopeTarget") as Texture2D);  //call resources Scope
            //ENDScope Target

        }
        //Player HP
        if (pHp >0 && pHp <= MaxHp)
        {
            // Width is barHp scaled by pHp/MaxHp. With barHp 300 and pHp 40 that gives 300 / 2.5 =
            // 120 px. The pHp > 0 check keeps the divisor from being a division by zero.
            GUI.Box(new Rect(widthCnt*0.7f, hightCnt*1.8f, barHp / ((float)MaxHp / (float)pHp), hightCnt*0.1f), pHp + "");
        }

        //gameOver 
        if (gameOverT==1)
        {
            string gameOver = "<size=  240 ><color='white'>StageClear </color></size>";
            GUI.Label(new Rect(widthCnt * 0.5f, hightCnt, widthCnt * 1.5f, hightCnt), gameOver);
        }
        else if (gameOverT==2)
        {
            string gameOver = "<size=  240 ><color='white'>GameOver</color></size>";
            GUI.Label(new Rect(widthCnt * 0.5f, hightCnt, widthCnt * 1.5f, hightCnt), gameOver);
        }

        if (endMenuOn)
        {
            // The cursor comes back so the buttons can be clicked. Comparing the clip starts the
            // game-over sound once, not on every OnGUI call.
            Screen.showCursor = true;
            if (audio.clip!=sndOver)
            {
                audio.clip = sndOver;
                audio.loop = false;
                audio.Play();
            }
            // Any nonzero Horizontal axis input reloads the MainGame scene straight away.
            float fa = Input.GetAxis("Horizontal");
            if (fa!=0)
            {
                Application.LoadLevel("MainGame");
            }

            // The three buttons load StageSelect, quit the application, or load Stage_A.
            if (GUI.Button(new Rect(widthCnt*1.4f, hightCnt * 0.5f, widthCnt * 0.5f , 150), "MainMenu"))
            {
                Application.LoadLevel("StageSelect");
            }
            if (GUI.Button(new Rect(widthCnt * 1.4f, hightCnt * 0.9f, widthCnt * 0.5f , 150), "Quit"))
            {
                Application.Quit();
            }
            if (GUI.Button(new Rect(widthCnt * 1.4f, hightCnt * 1.3f, widthCnt*0.5f, 150), "Replay"))
            {
                Application.LoadLevel("Stage_A");
            }
        }
    }
}
