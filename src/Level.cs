/*
 * Runs one level of the game: Awake and Start read the level and map from MyDefine, reset shared
 * state and find scene objects, and Update then drives every frame. Each frame it plays ambient
 * clips, spawns friends and enemy waves on timers measured from beginTime, counts down the level
 * clock and moves the floating enemy health bar. Enemy counters go up in the Generate methods and
 * down in dieAEnemy; once spawning has stopped and the total reaches zero, PassLevel sets
 * isLevelUp, and the next Update saves the best score and shows the win panel. Public methods such
 * as AddScore, SetLife, dieAEnemy and GameOver, reachable through the static theLevel, let other
 * code change score, health and game state.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Level : MonoBehaviour
{
	/// <summary>
	/// Time.time taken in Start; every spawn delay in GenerateFriend and GenerateEnemy is measured
	/// from it.
	/// </summary>
	private float beginTime;
	/// <summary>
	/// Per-wave flags: isWaveN marks wave N as finished, and isTankN, isShipN and isPlaneN mark
	/// that wave's step as handled, whether or not it spawned anything. Both maps use the same
	/// flags.
	/// </summary>
	private bool isWave1=false;
	private bool isTank1=false;
	private bool isShip1=false;
	private bool isPlane1=false;
	private bool isWave2=false;
	private bool isTank2=false;
	private bool isShip2=false;
	private bool isPlane2=false;
	private bool isWave3=false;
	private bool isTank3=false;
	private bool isShip3=false;
	private bool isPlane3=false;
	private bool isWave4=false;
	private bool isTank4=false;
	private bool isShip4=false;
	private bool isPlane4=false;
	private bool isWave5=false;
	private bool isTank5=false;
	private bool isShip5=false;
	private bool isPlane5=false;
	private bool isWave6=false;
	private bool isTank6=false;
	private bool isShip6=false;
	private bool isPlane6=false;
	private bool isWave7=false;
	private bool isTank7=false;
	private bool isShip7=false;
	private bool isPlane7=false;
	private bool isWave8=false;
	private bool isTank8=false;
	private bool isShip8=false;
	private bool isPlane8=false;
	private bool isWave9=false;
	private bool isTank9=false;
	private bool isShip9=false;
	private bool isPlane9=false;
	private bool isWave10=false;
	private bool isTank10=false;
	private bool isShip10=false;
	private bool isPlane10=false;




	private bool isShipOk=false; //人物船是否生成完毕
	private bool isTankOk=false; //裝甲車是否生成完毕
	private bool isPlaneOk=false; //飛機是否生成完畢


	public static int scoreInThisLevel=0; //本次關卡的分數
	public UILabel theTimeLabel;	//時間labelNGUI
	private int labelTime=100; //時間，從100開始倒數
	private float theTimeLeft=100; //時間，從100開始倒數
	private int scorePerSecond=10; //剩餘時間，每秒單位轉換成得分
	private bool timeUp=false;  //時間到了沒？
	public UILabel levelLabel; //關卡labelNGUI
	private int nowLevel; //現在的關卡，從MyDefine獲得
	private int mapID; //現在的地圖ID，從MyDefine獲得
	public GameObject failPanel; //失敗的Panel
	public GameObject player; //玩家
	public static UILabel theScoreLabel;	//得分labelNGUI
	private bool saveTheLevelScore=false;  //是否存分了

	public UISlider theSlider;  //血條
	public UISlider enemyLifeBar;  //敵人血條
	
	private Camera theCamera;  //擋下敵人頭上的血條 防止畫到2d上
	private float screenWidthR;
	private float screenHeightR;
	
	
	private float secondToScoreTime=0.04f;   //每秒加分的時間，可以字減少到0.04秒，最快循環
	public static Level theLevel;  //this
	public bool isLevelUp=false;  //是否升級了

	private bool isShow=false;  //畫敵人血條
	private float showOldTime; //敵人血條的時間，一段時間以後要滅掉

	/// <summary>
	/// Builds up time between steps of the remaining-time-to-score drain after a win.
	/// </summary>
	private float timeCounter=0;   
	private float newLife; //敵人新的血量
	private Transform theEnemyTransform; //敵人的transform

	public int headShootNum;	//爆頭的人數
	public int usalKillNum;	//無傷殺掉士兵人數
	public int tankKillNum;	//無傷的坦克
	public int planeKillNum;	//無傷的飛機

	Vector3 labelPosNGUI=Vector3.zero; //獲取敵人頭上血條的位置
	Vector3 pos=Vector3.zero;

	public int secondsLeft;  //時間剩下多少秒
	public int enemyNumTotalNow=0;  //當前敵人總數量
	public int enemyNumPersonNow=0;  //當前敵人步兵總數量
	public int enemyNumTankNow=0;  //當前敵人坦克總數量
	public int enemyNumPlaneNow=0;  //當前敵人飛機總數量
	private bool noEnemyNow=false; //沒敵人了麼
	private bool isGameOver=false;  //遊戲結束了麼
	public GameObject winPanel; //贏得比賽的時候的Panel
	public GameObject headShootSprite;	//爆頭表象，爆頭以後feedback
	
	public AudioClip failSound;  //失敗音樂
	public AudioClip winSound;  //贏得比賽的音樂
	public AudioClip[] theRandomSound; //隨機音樂
	public AudioClip headHitSound; //爆頭音樂
	private float playRandomSoundTime=0; //隨機時間
	
	
	public bool guideOk=true;  //教學是否完成，教學完成以後顯示全部敵人
	public GameObject guide;  //教學物體，第一階段放到場景
	
	private int wave=0;  //沒用

	public GameObject buyPanel; //買補血藥的界面
	public int addLifeNum=0; //已經購買多少個補血藥
	public int lifeLeft=100; //玩家血量
	private Transform playerTransfrom;
	
	public UILabel addLifeNumLabel; //購買補血藥，及實際領取的個數Label顯示

	public GameObject tank; //坦克預設物件
	public Transform[] tankBornPosition; //坦克的出生點，一般是幾個，要從中隨機挑選一個

	public GameObject plane; //飛機預設
	public Transform[] planeBornPosition;//飛機出生點，一般是幾個，要從中隨機挑選一個

	public GameObject ship; //船預設
	public Transform[] shipBornPos;//船出生點，一般是幾個，要從中隨機挑選一個
	public GameObject[] enemyPerson;//步兵

	float lifeBarTime;  //這個是敵人的血條，防止受傷害 一直顯示那裡 做的功能
	/// <summary>
	/// Set once the startup hide of the enemy bar foreground has run.
	/// </summary>
	bool lifeBarTimeOk;
	bool closeBanner=false;  //關閉版本，防止開始受傷害的顯示
	public GameObject friend; //友方

	Vector3 leftFriendBornPos; //友人出生在左邊
	Vector3 rightFriendBornPos; //友人出生在右邊
	bool noFriendNow=false;   //目前沒有友人
	
	//分別是左右兩邊各個是否出現過之類的bool值
	bool isLeftFriend1;
	bool isLeftFriend2;
	bool isLeftFriend3;
	bool isLeftFriend4;
	bool isLeftFriend5;
	
	bool isRightFriend1;
	bool isRightFriend2;
	bool isRightFriend3;
	bool isRightFriend4;
	bool isRightFriend5;

	public InputItem theInput;//輸入界面，閒置的時候銷毀起來 防止特效和聲音的問題
	bool cakeNotOk=false;
	public GameObject beforeDiePanel;//死前顯示的Panel

	/// <summary>
	/// Caches the level and map ids, publishes this instance through the static theLevel, hides
	/// banner ads, zeroes the shared score and sets Time.timeScale back to 1, which persists across
	/// scene loads and is set to 0 by ShowBuyPanel. An object tagged Player must exist or the
	/// transform lookup below fails.
	/// </summary>
	void Awake()
	{
		nowLevel=MyDefine.nowLevel;
		mapID=MyDefine.mapID;
		theLevel=this;

		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
		}
		else
		{
			Debug.Log("Platform not supported");
		}

		GameObject[] ads= GameObject.FindGameObjectsWithTag("Ad");//防止有廣告 出現遊戲顯示不完整的情況
		foreach(GameObject go in ads)
		{
			go.GetComponent<MyAdManger>().ShowBanner(false);
		}

		scoreInThisLevel=0; //遊戲內得分歸零
		MyDefine.isStoped=false;  //不暫停
		Time.timeScale=1; //設置速度

		player=GameObject.FindGameObjectWithTag("Player");  //找到玩家
		playerTransfrom=player.transform;//玩家的Transform

		if(GameObject.FindGameObjectWithTag("Music")!=null)//如果找到背景音樂 就銷毀起來 在level中bulid場景 需要播放背景音樂
		{
			Destroy(GameObject.FindGameObjectWithTag("Music"));
			MyDefine.sceneMusicOn=false;
		}
		if(nowLevel==1)//如果是第一關 且是第一次進入遊戲
		{
			if(PlayerPrefs.GetInt("showGuide",1)==1)//教程爲1 則執行
			{
				guideOk=true;
			}
		}
	}
	
	
	//生成一架飛機
	public void GenerateAPlane(bool isOld=false,int life=100)
	{
		// Spawning of planes stops after a pass; this is the only spawner with this guard. Callers
		// can pass isOld and life, which reach PlaneMy.SetPlane together with the chosen spawn
		// index and point.
		if(isLevelUp)
			return; //如果已經過關了 不用運行了
		
		// Integer Random.Range excludes the upper bound, so i is always a valid index as long as
		// planeBornPosition is not empty.
		int i=UnityEngine.Random.Range(0,planeBornPosition.Length);  //隨機挑選一個出生點 攻擊玩家
		
		Transform theTransform=planeBornPosition[i].transform; //出生點的Transform
		
		
		GameObject go=Instantiate(plane, theTransform.position, Quaternion.identity) as GameObject;//生成飛機
		go.GetComponent<PlaneMy>().SetPlane(i,theTransform,life,isOld);  //初始化飞机
		// These increments are balanced only when the plane later reports dieAEnemy(3); PassLevel
		// needs the total back at 0 or below.
		enemyNumPlaneNow++;  //總數+1 飛機數+1
		enemyNumTotalNow++;
	}
	
	private void GenerateATank()
	{
		// Same pattern as planes but without the level-up guard; the tank is expected to report
		// dieAEnemy(2).
		Instantiate(tank, tankBornPosition[UnityEngine.Random.Range(0,tankBornPosition.Length)].position, Quaternion.identity);
		enemyNumTankNow++;//坦克+1
		enemyNumTotalNow++;//總數+1
	}

	private void GenerateAShip()  //生成船
	{
		// Spawns a ship at a random ship point; no enemy counter changes here.
		Instantiate(ship, shipBornPos[UnityEngine.Random.Range(0, shipBornPos.Length)].position, Quaternion.identity);
	}

	private void GeneratePerson1()  //生成步兵
	{
		// Picks a random infantry prefab and a random ship spawn point independently; the counts
		// go through theLevel, which is this instance once Awake has run.
		Instantiate(enemyPerson[UnityEngine.Random.Range(0, enemyPerson.Length)], shipBornPos[UnityEngine.Random.Range(0, shipBornPos.Length)].position, Quaternion.identity);
		theLevel.enemyNumPersonNow++;  //步兵+1
		theLevel.enemyNumTotalNow++; //總數+1

	}

	/// <summary>
	/// Runs after every Awake, so objects found by tag and name exist; finishes setup and records
	/// beginTime.
	/// </summary>
	void Start()
	{
		GameObject[] ads=GameObject.FindGameObjectsWithTag("Ad");
		foreach(GameObject go in ads)
		{
			go.GetComponent<MyAdManger>().ShowBanner(false);
		}

		// Checks four characters of MyDefine.cake2 at fixed positions; on any mismatch it sets
		// cakeNotOk, asks the application to quit and skips the rest of setup, and Update then
		// returns at once on every frame.
		char[] chs=MyDefine.cake2.ToCharArray();
		if(chs[14]!='8'||chs[13]!='7'||chs[33]!='2'||chs[22]!='2')
		{
			cakeNotOk=true;
		}
		if(cakeNotOk)
		{
			Application.Quit();
			return;

		}
		GetComponent<AudioSource>().volume=MyDefine.volumn;
		// Sends the volume to every component on the player and its children; DontRequireReceiver
		// lets objects without SetVolum ignore it.
		GameObject.FindGameObjectWithTag("Player").BroadcastMessage("SetVolum",MyDefine.volumn,SendMessageOptions.DontRequireReceiver);
		beginTime=Time.time;
		// Shows 100 and pre-decrements labelTime to 99; on map 1 the reset below puts it back to
		// 100, so the countdown there redraws 100 on its first frame.
		theTimeLabel.text=string.Empty+labelTime;
		labelTime--;
		levelLabel.text="L"+nowLevel;
		theCamera=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); //相機
		// Ratios from real pixels to the 800 by 480 virtual UI size used when placing the enemy
		// bar; on a 1600 by 960 screen both are 0.5.
		screenWidthR=800f/Screen.width;  //NGUI適配
		screenHeightR=480f/Screen.height;  //NGUI適配

		enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false; //不顯示
		// Static, so it has to be refound in each loaded level scene.
		theScoreLabel=GameObject.Find("Score").GetComponent<UILabel>(); //爲目標執行 找到得分的Label

		if(mapID==1)  //如果地圖1 是正常模式 限時
		{
			labelTime=100;
			theTimeLeft=100;
		}
		
		MyDefine.isBack=true;  //遊戲中可以再按一次返回 結束遊戲 如果是遊戲外 則按自動隱藏成1。
		// The medicine count persists in PlayerPrefs under Medicalnum and is read back at the
		// start of every level.
		addLifeNum=PlayerPrefs.GetInt("Medicalnum",0);  //得到解藥的個數
		MyDefine.isMapBlocksShowed=false;
		MyDefine.isFightStart=false;
		enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;//不顯示敵人血條
		
		// Needs an object tagged friendbornpos with children named left and right; only their
		// positions at Start are kept.
		leftFriendBornPos=GameObject.FindGameObjectWithTag("friendbornpos").transform.FindChild("left").transform.position;//友人左邊出生點
		rightFriendBornPos=GameObject.FindGameObjectWithTag("friendbornpos").transform.FindChild("right").transform.position;//友人右邊出生點

	}




	/// <summary>
	/// Slot flags per side: true while no friend from that side is alive; ALeftFriend and
	/// ARightFriend clear them and DieLeftFriend and DieRightFriend set them again.
	/// </summary>
	bool isLeftEmpty=true;


	bool isRightEmpty=true;
	/// <summary>
	/// Order matters here: the early returns stop sound, spawning, the clock and the bar logic once
	/// the game has ended or the Start check failed, while the guide gate further down still lets
	/// the ambient sound and the startup bar hide run.
	/// </summary>
	void Update()
	{	
		if(cakeNotOk)
			return;
		// Hides banner ads once more on the first Update, after Awake and Start have also hidden
		// them.
		if(!closeBanner)
		{
			closeBanner=true;
			GameObject[] ads=GameObject.FindGameObjectsWithTag("Ad");
			foreach(GameObject go in ads)
			{
				go.GetComponent<MyAdManger>().ShowBanner(false);
			}
		}
	
		//判斷結束
		if(timeUp||isGameOver)
		{
			return;
		}

		//播放隨機音樂
		playRandomSoundTime+=Time.deltaTime;
		// Every 5 seconds plays one of the first four clips; Random.Range(0,4) returns 0 to 3, so
		// theRandomSound needs at least four entries.
		if(playRandomSoundTime>5)
		{
			GetComponent<AudioSource>().volume=MyDefine.volumn;
			GetComponent<AudioSource>().PlayOneShot(theRandomSound[UnityEngine.Random.Range(0,4)]);
			playRandomSoundTime=0;
		}

		//一段時間後 關閉敵人血條
		if(!lifeBarTimeOk)
		{
			// Hides the enemy bar foreground once, 0.05 seconds after the level starts.
			lifeBarTime+=Time.deltaTime;
			if(lifeBarTime>=0.05f)
			{
				lifeBarTimeOk=true;
				enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
			}
		}

		//教程沒玩通 則不生成敵人了
		if(!guideOk)
		{
			// While guideOk is false nothing below runs, so friends, enemies, the clock and the
			// win sequence all wait.
			return;
		}

		if(!noFriendNow)
		{
			GenerateFriend();  //生成友人
		}
		
		if(!noEnemyNow)
		{
			GenerateEnemy();//生成敵人
		}
		//升級了
		if(isLevelUp)
		{
			// Clears the input flags on every frame of the win sequence.
			theInput.up=false;
			theInput.down=false;
			theInput.got=false;
			//存分，卸載所有的控制按鈕
			if(!saveTheLevelScore)
			{
				saveTheLevelScore=true;
				// Saved once: level score plus 10 points per remaining second plus 5 per health
				// point, for example 1200 + 40*10 + 60*5 = 1900. secondsLeft keeps labelTime
				// before the drain below counts it down.
				int totalScore=scoreInThisLevel+labelTime*scorePerSecond+lifeLeft*5;//計算總的得分，包括關卡得分，剩餘時間得分，剩餘血量得分
				secondsLeft=labelTime;//得到剩餘時間
				// Requires an object tagged Ad in the scene.
				GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow=true;//顯示廣告
				GameObject go=Instantiate(winPanel) as GameObject;//顯示勝利的界面
				// The win panel goes under the object named Panel, at its origin and at scale 1.
				go.transform.parent=GameObject.Find("Panel").transform;
				go.transform.localPosition=Vector3.zero;
				go.transform.localScale=new Vector3(1, 1, 1);
				GetComponent<AudioSource>().volume=MyDefine.volumn;
				GetComponent<AudioSource>().PlayOneShot(winSound);//播放勝利音樂


				//保存分數
				if(mapID==1)
				{
					int oldScore=PlayerPrefs.GetInt("score"+nowLevel,0);  //本來的分數
					// Only a better result is stored, and total1 grows by the improvement: an old
					// 1500 and a new 1900 add 400.
					if(oldScore<totalScore)  //只保存最高分
					{
						PlayerPrefs.SetInt("score"+nowLevel,totalScore);
						PlayerPrefs.SetInt("total1",PlayerPrefs.GetInt("total1",0)+totalScore-oldScore);
					}

					
				}
				else if(mapID==2)
				{
					int oldScore=PlayerPrefs.GetInt("scoreMapTwo"+nowLevel,0);
					if(oldScore<totalScore)
					{
						PlayerPrefs.SetInt("scoreMapTwo"+nowLevel,totalScore);
						PlayerPrefs.SetInt("total2",PlayerPrefs.GetInt("total2",0)+totalScore-oldScore);
					}

				}
			}

			//剩餘時間逐秒換成得分
			if(labelTime>=0)
			{
				// Every 0.04 seconds moves one second of time into the displayed score at 10
				// points each; labelTime 40 takes 41 steps, showing 40 down to 0, and ends at -1,
				// which stops the loop.
				timeCounter+=Time.deltaTime;
				if(timeCounter>=secondToScoreTime)
				{
					timeCounter=0;
					theTimeLabel.text=string.Empty+labelTime--;
					scoreInThisLevel+=scorePerSecond;
					theScoreLabel.text=string.Empty+scoreInThisLevel;
				}
			}
			
		}
		//倒計時
		else if(mapID==1||mapID==2)
		{
			// The float clock runs down and the integer label drops one step when the clock passes
			// below it: theTimeLeft 57.98 with labelTime 58 shows 58 and leaves 57. At most one
			// step happens per frame.
			theTimeLeft-=Time.deltaTime;
			if(theTimeLeft<labelTime)
			{
				theTimeLabel.text=string.Empty+labelTime--;
			}
			if(theTimeLeft<=0)
			{
				// timeUp makes later Updates return early; the 1000 damage goes to PlayerHealth on
				// the Player-tagged object, and if GameOver runs it titles its panel Time Up
				// because theTimeLeft is at or below 0.
				timeUp=true;
				GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().ApplyDamage(1000);
				
			}
		}

		//如果敵人血條顯示着
		if(isShow)
		{
			// Unity's overloaded == makes a destroyed enemy compare equal to null, so the bar
			// hides once its enemy is gone.
			if(theEnemyTransform==null)  //敵人已經不在了 隱藏血條
			{
				isShow=false;
				enemyLifeBar.transform.FindChild("Background").GetComponent<UISprite>().enabled=false;
				enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;

			}
			else
			{
				
			showOldTime+=Time.deltaTime;
			pos=theEnemyTransform.position;
			// Follows the enemy each frame: the screen point is scaled to the 800 by 480 virtual
			// size and shifted so 0,0 is the centre; pixel 1600,480 on a 1600 by 960 screen maps
			// to 400,0.
			labelPosNGUI=theCamera.WorldToScreenPoint(pos);  //把世界坐標傳換成屏幕坐標
			labelPosNGUI.x=-400+labelPosNGUI.x*screenWidthR;  //轉換成NGUI坐標
			labelPosNGUI.y=-240+labelPosNGUI.y*screenHeightR;

			enemyLifeBar.transform.localPosition=labelPosNGUI;  //轉移敵人的位置
			// The bar first shows the old life, switches to newLife after 0.1 seconds and hides
			// after 0.5 seconds.
			if(showOldTime>0.1f)
			{
				enemyLifeBar.sliderValue=newLife; //新的生命
			}
			if(showOldTime>0.5f)//一段時間以後 關閉敵人血條
			{
				isShow=false;
				enemyLifeBar.transform.FindChild("Background").GetComponent<UISprite>().enabled=false;

				enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=false;
			}
			}
		}
	}

	public void ResetTime()
	{
		// Restores both halves of the clock to 100; the label catches up on the next countdown
		// step.
		labelTime=100;
		theTimeLeft=100;
	}

	private void ARightFriend()  //生成新的右邊朋友
	{
		// Each spawn marks its side occupied; the side is freed only through DieRightFriend or
		// DieLeftFriend.
		Instantiate(friend, rightFriendBornPos, Quaternion.identity);

		isRightEmpty=false;
	}
	private void ALeftFriend() //生成新的左邊朋友
	{
		Instantiate(friend, leftFriendBornPos, Quaternion.identity);

		isLeftEmpty=false;
	}

	public void DieLeftFriend()  //左邊朋友掛了 置空
	{
		isLeftEmpty=true;

	}

	
	public void DieRightFriend()//右邊朋友掛了 置空
	{
		isRightEmpty=true;
		
	}
	private void GenerateFriend()
	{
		// Friends spawn in rounds, right then left, at these seconds after beginTime: 15/20,
		// 30/35, 50/55, 50/55 and 60/60. A spawn also waits for its side to be empty and for both
		// sides of the previous round. Levels 4 to 10 get one round, 11 and 12 three, 13 and up
		// five; levels below 4 get none.
		if(nowLevel<4)  //前面3關是教程 不需要友方
		{
			noFriendNow=true;
			return;
		}
		else
		{

		
			if(!noFriendNow&&!isRightFriend1&&isRightEmpty&&Time.time-beginTime>15)
			{

				isRightFriend1=true;
				ARightFriend();
			}
			if(!noFriendNow&&!isLeftFriend1&&isLeftEmpty&&Time.time-beginTime>20)
				
			{

				isLeftFriend1=true;
				ALeftFriend();
			}
			// Levels below 11 stop after the first round.
			if(isLeftFriend1&&isRightFriend1)
			{
				if(nowLevel<11)
				{
					noFriendNow=true;
					
				}
			}
			
			if(!noFriendNow&&!isRightFriend2&&isRightFriend1&&isLeftFriend1&&isRightEmpty&&Time.time-beginTime>30)
				
			{

				isRightFriend2=true;
				ARightFriend();

			}
			if(!noFriendNow&&!isLeftFriend2&&isLeftFriend1&&isRightFriend1&&isLeftEmpty&&Time.time-beginTime>35)
				
			{

				isLeftFriend2=true;
				ALeftFriend();

			}
			
			if(!noFriendNow&&!isRightFriend3&&isRightFriend2&&isLeftFriend2&&isRightEmpty&&Time.time-beginTime>50)
				
			{

				isRightFriend3=true;
				ARightFriend();

			}
			if(!noFriendNow&&!isLeftFriend3&&isLeftFriend2&&isRightFriend2&&isLeftEmpty&&Time.time-beginTime>55)
				
			{

				isLeftFriend3=true;
				ALeftFriend();


			}
			// Levels 11 and 12 stop after the third round.
			if(isLeftFriend3&&isRightFriend3)
			{
				if(nowLevel<13)
				{
					noFriendNow=true;
					
				}
			}
			
			if(!noFriendNow&&!isRightFriend4&&isRightFriend3&&isLeftFriend3&&isRightEmpty&&Time.time-beginTime>50)
				
			{

				isRightFriend4=true;
				ARightFriend();

			}
			if(!noFriendNow&&!isLeftFriend4&&isLeftFriend3&&isRightFriend3&&isLeftEmpty&&Time.time-beginTime>55)
				{

				isLeftFriend4=true;
				ALeftFriend();

			}

			if(!noFriendNow&&!isRightFriend5&&isRightFriend4&&isLeftFriend4&&isRightEmpty&&Time.time-beginTime>60)
				
			{

				isRightFriend5=true;
				ARightFriend();

			}
			if(!noFriendNow&&!isLeftFriend5&&isLeftFriend4&&isRightFriend4&&isLeftEmpty&&Time.time-beginTime>60)
			
			{

				isLeftFriend5=true;
				ALeftFriend();


			}

			// All five rounds done; noFriendNow stops Update from calling this.
			if(isLeftFriend5&&isRightFriend5)
			{
				noFriendNow=true;
			}
		}
	}

	private void GenerateEnemy()
	{

		// Called every frame until noEnemyNow. Waves 2 to 7 wait for the previous wave and for 15,
		// 30, 40, 50, 55 and 60 seconds after beginTime. A step flag is set only once its count
		// check passes, so a wave can stay open over many frames until enough enemies die, and on
		// low levels a step may set its flag without spawning. After wave N ends, spawning stops
		// if nowLevel is below that wave's cut-off: 3, 6, 10, 20, 30, 40, 46. Map 1 spawns ships,
		// tanks and planes.
		if(mapID==1)
		{
			if(!isWave1)
			{
				
				// Wave 1 spawns a ship at once, a tank after 10 seconds and, above level 2, a
				// plane after 12 seconds.
				if(!isShip1)
				{
					GenerateAShip();
					isShip1=true;
				}
				if(!isTank1&&Time.time-beginTime>10)
				{
					
					GenerateATank();
					isTank1=true;
				}
				if(!isPlane1&&Time.time-beginTime>12)
				{
					
					if(nowLevel>2)
					{
						GenerateAPlane();
					}

					isPlane1=true;
				}
				if(isPlane1&&isTank1&&isShip1)
				{
					isWave1=true;
				}
				// Levels 1 and 2 stop spawning after wave 1; dieAEnemy then passes the level once
				// every counted enemy is dead.
				if(nowLevel<3)
				if(isWave1)	
				{
					noEnemyNow=true;
					return;
				}
			}
			
			if(!noEnemyNow&&!isWave2&&isWave1&&Time.time-beginTime>15)
			{
				
				if(!isTank2)
				{
					if(nowLevel>8)
					{
						GenerateATank();
					}
					isTank2=true;
				}
				if(!isPlane2)
				{
					if(nowLevel>10)
					{
						GenerateAPlane();
					}
					isPlane2=true;
				}
				if(!isShip2)
				{
					GenerateAShip();
					isShip2=true;
				}
				if(isTank2&&isPlane2&&isShip2)
				{
					isWave2=true;
				}
				if(nowLevel<6)
				if(isWave2)
				{
					noEnemyNow=true;
					return;
				}
			}
			if(!noEnemyNow&&!isWave3&&isWave2&&Time.time-beginTime>30)
			{
				
				if(!isTank3)
				{
					// In wave 3 the tank and plane steps spawn only above level 30, and each waits
					// until fewer than 2 of its kind are alive; the ship step spawns nothing and
					// only waits for fewer than 5 infantry.
					if(enemyNumTankNow<2)
					{
						if(nowLevel>30)
						{
							GenerateATank();
						}
						
						isTank3=true;
					}
					
				}
				if(!isPlane3)
				{
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>30)
						{
							GenerateAPlane();
						}
						
						
						isPlane3=true;
						
					}
					
				}
				
				
				if(!isShip3)
				{
					if(enemyNumPersonNow<5)
					{
						isShip3=true;
					}
					
				}
				if(isTank3&&isPlane3&&isShip3)
				{
					isWave3=true;
				}
				if(nowLevel<10)
				if(isWave3)
				{
					noEnemyNow=true;
					return;
				}
			}
			
			if(!noEnemyNow&&!isWave4&&isWave3&&Time.time-beginTime>40)
			{
				
				if(!isTank4)
				{
					
					if(enemyNumTankNow<2)
					{
						isTank4=true;
					}
				}
				if(!isPlane4)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>25)
						{
							GenerateAPlane();
						}
						
						isPlane4=true;
					}
					
				}
				if(!isShip4)
				{
					if(enemyNumPersonNow<5)
					{
						isShip4=true;
					}
					
				}
				if(isTank4&&isPlane4&&isShip4)
				{
					isWave4=true;
				}
				if(nowLevel<20)
				if(isWave4)
				{
					noEnemyNow=true;
					return;
				}
			}
			
			if(!noEnemyNow&&!isWave5&&isWave4&&Time.time-beginTime>50)
			{
				
				if(!isTank5)
				{
					if(enemyNumTankNow<2)
					{
						isTank5=true;
					}
				}
				if(!isPlane5)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>35)
						{
							GenerateAPlane();
						}
						
						
						isPlane5=true;
					}
					
				}
				if(!isShip5)
				{
					
					if(enemyNumPersonNow<6)
					{
						if(nowLevel>27)
						{
							GenerateAShip();
						}
							isShip5=true;	
					}
					
				}
				if(isTank5&&isPlane5&&isShip5)
				{
					isWave5=true;
				}
				if(nowLevel<30)
				if(isWave5)
				{
					noEnemyNow=true;
					return;
				}
			}
			if(!noEnemyNow&&!isWave6&&isWave5&&Time.time-beginTime>55)
			{
				
				if(!isTank6)
				{
					
					if(enemyNumTankNow<2)
					{
						if(nowLevel>35)
						{
						
							GenerateATank();
						}

						isTank6=true;
					}
				}
				if(!isPlane6)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>40)
						{
							GenerateAPlane();
						}
						
						
						
						isPlane6=true;
					}
					
				}
				if(!isShip6)
				{
					if(enemyNumPersonNow<8)
					{
						isShip6=true;
					}
					
				}
				if(isTank6&&isPlane6&&isShip6)
				{
					isWave6=true;
				}
				if(nowLevel<40)
				if(isWave6)
				{
					noEnemyNow=true;
					return;
				}
			}
			if(!noEnemyNow&&!isWave7&&isWave6&&Time.time-beginTime>60)
			{
				
				if(!isTank7)
				{
					
					if(enemyNumTankNow<2)
					{
						GenerateATank();
						isTank7=true;
					}
				}
				if(!isPlane7)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>44)
						{
							GenerateAPlane();
						}
						
						
						isPlane7=true;
					}
					
				}
				if(!isShip7)
				{
					if(enemyNumPersonNow<9)
					{
						GenerateAShip();
						isShip7=true;
					}
					
				}
				if(isTank7&&isPlane7&&isShip7)
				{
					isWave7=true;
				}
				if(nowLevel<46)
				if(isWave7)
				{
					noEnemyNow=true;
					return;
				}
			}
		}

		else if(mapID==2)
		{
			// Map 2 runs the same waves and cut-offs but spawns infantry through GeneratePerson1
			// instead of ships, and its wave 1 plane appears on every level.
			if(!isWave1)
			{
				
				if(!isShip1)
				{
					// Three infantry at once, four above level 30.
					GeneratePerson1();
					GeneratePerson1();
					if(nowLevel>30)
					{
						GeneratePerson1();
					}

					GeneratePerson1();
					
					isShip1=true;
				}
				if(!isTank1&&Time.time-beginTime>10)
				{
					
					GenerateATank();
					isTank1=true;
				}
				if(!isPlane1&&Time.time-beginTime>12)
				{
					
					GenerateAPlane();
					isPlane1=true;
				}
				if(isPlane1&&isTank1&&isShip1)
				{
					isWave1=true;
				}
				if(nowLevel<3)
				if(isWave1)	
				{
					noEnemyNow=true;
					return;
				}
			}
			
			if(!noEnemyNow&&!isWave2&&isWave1&&Time.time-beginTime>15)
			{
				
				if(!isTank2)
				{
					if(nowLevel>8)
					{
						GenerateATank();
					}
					isTank2=true;
				}
				if(!isPlane2)
				{
					if(nowLevel>10)
					{
						GenerateAPlane();
					}
					isPlane2=true;
				}
				if(!isShip2)
				{
					GeneratePerson1();

					if(nowLevel>25)
					{
						GeneratePerson1();
						GeneratePerson1();
					}
					GeneratePerson1();
					isShip2=true;
				}
				if(isTank2&&isPlane2&&isShip2)
				{
					isWave2=true;
				}
				if(nowLevel<6)
				if(isWave2)
				{
					noEnemyNow=true;
					return;
				}
			}
			if(!noEnemyNow&&!isWave3&&isWave2&&Time.time-beginTime>30)
			{
				
				if(!isTank3)
				{
					if(enemyNumTankNow<2)
					{
						if(nowLevel>20)
						{
							GenerateATank();
						}
						
						isTank3=true;
					}
					
				}
				if(!isPlane3)
				{
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>25)
						{
							GenerateAPlane();
						}
						
						
						isPlane3=true;
						
					}
					
				}
				
				
				if(!isShip3)
				{
					if(enemyNumPersonNow<5)
					{
						isShip3=true;
					}
					
				}
				if(isTank3&&isPlane3&&isShip3)
				{
					isWave3=true;
				}
				if(nowLevel<10)
				if(isWave3)
				{
					noEnemyNow=true;
					return;
				}
			}
			
			if(!noEnemyNow&&!isWave4&&isWave3&&Time.time-beginTime>40)
			{
				
				if(!isTank4)
				{
					
					if(enemyNumTankNow<2)
					{
						isTank4=true;
					}
				}
				if(!isPlane4)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>29)
						{
							GenerateAPlane();
						}
						
						isPlane4=true;
					}
					
				}
				if(!isShip4)
				{
					if(enemyNumPersonNow<5)
					{

						if(nowLevel>30)
						{
							GeneratePerson1();
						}
						GeneratePerson1();
						isShip4=true;
					}
					
				}
				if(isTank4&&isPlane4&&isShip4)
				{
					isWave4=true;
				}
				if(nowLevel<20)
				if(isWave4)
				{
					noEnemyNow=true;
					return;
				}
			}
			
			if(!noEnemyNow&&!isWave5&&isWave4&&Time.time-beginTime>50)
			{
				
				if(!isTank5)
				{
					if(enemyNumTankNow<2)
					{
						isTank5=true;
					}
				}
				if(!isPlane5)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>35)
						{
							GenerateAPlane();
						}
						
						
						isPlane5=true;
					}
					
				}
				if(!isShip5)
				{
					
					if(enemyNumPersonNow<6)
					{
						// Above level 27 three more infantry, and above 35 two on top of those,
						// five in all.
						if(nowLevel>27)
						{
							GeneratePerson1();
							GeneratePerson1();
							GeneratePerson1();
						}
						if(nowLevel>35)
						{
							GeneratePerson1();
							GeneratePerson1();
						}
						isShip5=true;	
					}
					
				}
				if(isTank5&&isPlane5&&isShip5)
				{
					isWave5=true;
				}
				if(nowLevel<30)
				if(isWave5)
				{
					noEnemyNow=true;
					return;
				}
			}
			if(!noEnemyNow&&!isWave6&&isWave5&&Time.time-beginTime>55)
			{
				
				if(!isTank6)
				{
					
					if(enemyNumTankNow<2)
					{
						if(nowLevel>35)
						{
							
							GenerateATank();
						}
						
						isTank6=true;
					}
				}
				if(!isPlane6)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>40)
						{
							GenerateAPlane();
						}
						
						
						
						isPlane6=true;
					}
					
				}
				if(!isShip6)
				{
					if(enemyNumPersonNow<8)
					{
						isShip6=true;
					}
					
				}
				if(isTank6&&isPlane6&&isShip6)
				{
					isWave6=true;
				}
				if(nowLevel<40)
				if(isWave6)
				{
					noEnemyNow=true;
					return;
				}
			}
			if(!noEnemyNow&&!isWave7&&isWave6&&Time.time-beginTime>60)
			{
				
				if(!isTank7)
				{
					
					if(enemyNumTankNow<2)
					{
						GenerateATank();
						isTank7=true;
					}
				}
				if(!isPlane7)
				{
					
					if(enemyNumPlaneNow<2)
					{
						if(nowLevel>44)
						{
							GenerateAPlane();
						}
						
						
						isPlane7=true;
					}
					
				}
				if(!isShip7)
				{
					if(enemyNumPersonNow<9)
					{
						GeneratePerson1();
						GeneratePerson1();
						GeneratePerson1();
						GeneratePerson1();
						isShip7=true;
					}
					
				}
				if(isTank7&&isPlane7&&isShip7)
				{
					isWave7=true;
				}
				if(nowLevel<46)
				if(isWave7)
				{
					noEnemyNow=true;
					return;
				}
			}
		}
	}
	
	//敵人被打死了 總數減少
	public void dieAEnemy(int type)
	{
		// Type 1 is infantry, 2 tank and 3 plane, matching the counters in the Generate methods;
		// any other value changes no counter but still runs the pass check. That check needs both
		// noEnemyNow and a total at or below 0, so deaths before spawning has stopped never pass
		// the level.
		if(type==1)
		{
			enemyNumPersonNow--;
			enemyNumTotalNow--;
		}
		else if(type==2)
		{
			enemyNumTankNow--;
			enemyNumTotalNow--;
		}
		else if(type==3)
		{
			enemyNumPlaneNow--;
			enemyNumTotalNow--;
		}
		//判斷總數
		if(noEnemyNow&&enemyNumTotalNow<=0)
		{
			PassLevel();
		}
	}
	
	//關卡勝利
	void PassLevel()
	{

		// Unlocks the next level only when the saved unlock id equals this level: with blockIDMap1
		// at 5, passing level 5 stores 6, while replaying level 3 leaves it unchanged. Reads
		// MyDefine.mapID and nowLevel directly rather than the copies from Awake. isLevelUp hands
		// over to the win sequence in Update.
		MyDefine.isStoped=true;
		if(MyDefine.mapID==1)
		{
			if(PlayerPrefs.GetInt("blockIDMap1",1)==MyDefine.nowLevel)
			{

				PlayerPrefs.SetInt("blockIDMap1",(MyDefine.nowLevel+1));
			}
		}
		else if(MyDefine.mapID==2)
		{
			if(PlayerPrefs.GetInt("blockIDMap2",1)==MyDefine.nowLevel)
			{
				
				PlayerPrefs.SetInt("blockIDMap2",(MyDefine.nowLevel+1));
			}
		}
		isLevelUp=true;
		GoogleMobileAdsPlugin.passlevel();
	}

	public void ShowBuyPanel()//顯示補血藥的界面
	{
		// No shop after death. The panel sits under Panel, slightly lowered; timeScale 0 freezes
		// Time.deltaTime, so the clock, spawns and sounds in Update all stop until timeScale is
		// set again, as Awake does.
		if(lifeLeft<=0)  //死了以後 不顯示商店
		{
			return;
		}
		GetComponent<AudioSource>().volume=MyDefine.volumn;
		GetComponent<AudioSource>().PlayOneShot(winSound);
		GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow=true;//顯示廣告 購買的時候如果能點開的話


		GameObject go=Instantiate(buyPanel)as GameObject;//生成自購買的界面
		go.transform.parent=GameObject.Find("Panel").transform;
		go.transform.localPosition=new Vector3(0, -41,-20);
		go.transform.localScale=new Vector3(1, 1,1);

		Time.timeScale=0;//遊戲暫停
		MyDefine.isBuying=true;
	}



	public void AddLifeNum(int n)//add補血藥的個數
	{
		// The field and the PlayerPrefs count move together; a negative n spends medicine, as
		// UseAddLife does, and the label shows the stored count.
		addLifeNum+=n;
		PlayerPrefs.SetInt("Medicalnum",PlayerPrefs.GetInt("Medicalnum",0)+n);
		addLifeNumLabel.text=string.Empty+PlayerPrefs.GetInt("Medicalnum",0);//添加顯示
	}

	public void UseAddLife()//使用補血藥的
	{
		// Needs at least one medicine and health of 99 or less; otherwise nothing is spent.
		if(addLifeNum<=0||lifeLeft>99)//判斷玩家的生命值 如果常見已經是近乎滿了 則退出執行
		{
			return;
		}
		AddLifeNum(-1);
		SetLife(100);

	}

	public void nourishTheBlood()//吃藥 後便療傷
	{
		SetLife(100);
	}

	public void SetLifeBar(int s)//設置血條的屬性
	{
		// Caps at 100 but not below 0 and only updates the HUD slider, unlike SetLife, which also
		// tells the player: 130 shows a full bar, 45 shows 0.45.
		if(s<=100)
			lifeLeft=s;
		else
			lifeLeft=100;
		theSlider.sliderValue=(float)lifeLeft/100;
	}

	//設置血條
	public void SetLife(int s) 
	{
		if(s<=100)
			lifeLeft=s;
		else
			lifeLeft=100;
		theSlider.sliderValue=(float)lifeLeft/100;
		// Pushes the capped value to the player's SetHealth, if a component there has it.
		GameObject.FindGameObjectWithTag("Player").SendMessage("SetHealth",lifeLeft,SendMessageOptions.DontRequireReceiver);
	}

	//死之前 做的feedback
	public void ShowBeforeDie()
	{
		// Adds the pre-death panel under Panel at its origin; it neither pauses nor ends the game.
		GameObject go=Instantiate(beforeDiePanel) as GameObject;
		go.transform.parent=GameObject.Find("Panel").transform;
		go.transform.localPosition=Vector3.zero;
		go.transform.localScale=new Vector3(1, 1, 1);
	}

	//顯示敵人血條
	public void SetEnemyLifeBar(float oldLife,float deltaLife,Transform theEnemy)
	{
		// Nothing is shown for a missing enemy. Otherwise the bar is placed over the enemy and
		// starts at oldLife, and Update moves it to oldLife minus deltaLife after 0.1 seconds: 0.8
		// and 0.3 give 0.5. Both values go straight into sliderValue.
		if(theEnemy==null)
		{
			return;
		}
		enemyLifeBar.transform.FindChild("Background").GetComponent<UISprite>().enabled=true;
		enemyLifeBar.transform.FindChild("Foreground").GetComponent<UISprite>().enabled=true;

		pos=theEnemy.position;
		labelPosNGUI=theCamera.WorldToScreenPoint(pos);
		labelPosNGUI.x=-400+labelPosNGUI.x*screenWidthR;
		labelPosNGUI.y=-240+labelPosNGUI.y*screenHeightR;
		enemyLifeBar.transform.localPosition=labelPosNGUI;
		
		enemyLifeBar.sliderValue=oldLife;
		// Resetting showOldTime restarts the 0.5 second display on each hit.
		showOldTime=0;
		isShow=true;
		newLife=oldLife-deltaLife;
		theEnemyTransform=theEnemy;
	}



	//遊戲結束
	public void GameOver()  //遊戲結束 可以是玩家死了 ，也可以是遊戲時間到了
	{
		// Clears input, sets isGameOver so Update returns early, shows the fail panel, titled Time
		// Up when the clock ran out, then destroys every AEnemy-tagged object; the enemy counters
		// are left as they are.
		theInput.up=false;
		theInput.down=false;
		theInput.got=false;
		isGameOver=true;
		GameObject.FindGameObjectWithTag("Ad").GetComponent<MyAdManger>().isShow=true;
		GetComponent<AudioSource>().volume=MyDefine.volumn;
		GetComponent<AudioSource>().PlayOneShot(failSound);
		GameObject go=Instantiate(failPanel)as GameObject;
		if(theTimeLeft<=0)
		{
			go.transform.FindChild("Title").GetComponent<UILabel>().text="Time Up";
		}
		go.transform.parent=GameObject.Find("Panel").transform;
		go.transform.localPosition=Vector3.zero;
		go.transform.localScale=new Vector3(1, 1, 1);
		MyDefine.isStoped=true;
		GameObject[] allObjs=GameObject.FindGameObjectsWithTag("AEnemy");

		for(int i=0;i<allObjs.Length;i++)
		{
			Destroy(allObjs[i]);
		}

		GoogleMobileAdsPlugin.faillevel();
		
	}

	public void AddScore(int s)
	{
		// The amount tells the kind of kill: 150 counts a head shot and plays its sprite and
		// sound, while 100, 300 and 400 raise their own counters; other amounts only add score.
		scoreInThisLevel+=s;
		theScoreLabel.text=string.Empty+scoreInThisLevel;
		if(s==150)//爆头加分 多少次
		{
			headShootNum++;
			headShootSprite.GetComponent<headShoot>().OneShow();
			GetComponent<AudioSource>().volume=MyDefine.volumn;
			GetComponent<AudioSource>().PlayOneShot(headHitSound);
		}
		if(s==100)
		{
			usalKillNum++;
		}
		if(s==300)
		{
			tankKillNum++;
		}
		if(s==400)
		{
			planeKillNum++;
		}
		
		//保存分数
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money",0)+s);

		if(mapID==1)
		{
			int oldScore=PlayerPrefs.GetInt("score"+nowLevel,0);
			// The best score per level is updated during play, and total1 or total2 grows by the
			// gain; maps 3 and 4 keep one best score each and no total.
			if(oldScore<scoreInThisLevel)  //只保存最高分数
			{
				PlayerPrefs.SetInt("score"+nowLevel,scoreInThisLevel);
				PlayerPrefs.SetInt("total1",PlayerPrefs.GetInt("total1",0)+scoreInThisLevel-oldScore);
			}
			
		}
		else if(mapID==2)
		{
			int oldScore=PlayerPrefs.GetInt("scoreMapTwo"+nowLevel,0);
			if(oldScore<scoreInThisLevel)
			{
				PlayerPrefs.SetInt("scoreMapTwo"+nowLevel,scoreInThisLevel);
				PlayerPrefs.SetInt("total2",PlayerPrefs.GetInt("total2",0)+scoreInThisLevel-oldScore);
				
			}
			
		}
		
		else if(mapID==3)
		{
			int oldScore=PlayerPrefs.GetInt("scoreMapThree",0);
			if(oldScore<scoreInThisLevel)
			{
				PlayerPrefs.SetInt("scoreMapThree",scoreInThisLevel);
			}

		}
		else if(mapID==4)
		{
			int oldScore=PlayerPrefs.GetInt("scoreMapFour",0);
			if(oldScore<scoreInThisLevel)
			{
				PlayerPrefs.SetInt("scoreMapFour",scoreInThisLevel);
			}
			
		}
	}
	
	public void onpasslevel()
	{
	}

	public void onfaillevel()
	{
	}
}
