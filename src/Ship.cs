/*
 * Turns a ship into a moving rider carrier. On Start it reads the current level, finds six child
 * stand points, spawns riders on them and sends its NavMeshAgent to a random "shipdes"-tagged
 * point. Update runs three phases in order, gated by notifi and startBack. When z passes -26 it
 * lands once: it removes box, broadcasts LandBeach to itself and its children, and halts. After
 * waitTimeToBack seconds it heads to a random "shipbornpos" point, and it destroys itself on
 * arrival.
 */
using UnityEngine;

public class Ship : MonoBehaviour {
	
	//以下 敌人
	public GameObject[] enemyPerson;
	/// <summary>
	/// Stand points in slot order 0..5, the same index used by rotations and by each rider's posId.
	/// </summary>
	private Transform[] standPos;
	
	
	//以下自己的
	private NavMeshAgent mAgent;
	private Transform mTransform;
	private Transform firstDes;
	private GameObject[] des;
	
	/// <summary>
	/// Seconds counted by theTime after landing before the ship starts back.
	/// </summary>
	private float waitTimeToBack = 8;
	private float waitTimeToDestory = 12;
	
	/// <summary>
	/// Set once on landing, so the landing block runs a single time.
	/// </summary>
	private bool notifi = false;
	
	private float theTime = 0;
	
	private bool startBack = false;
	
	private Transform backToTransform;
	
	//以下 当前级别
	private int nowLevel;
	
	//以下 箱子
	public GameObject box;
	
	
	/// <summary>
	/// Local Euler rotation for each stand slot, matched by index to standPos. For example, the
	/// rider in slot 1 turns +90 degrees on Y.
	/// </summary>
	private Vector3[] rotations = new Vector3[]{
		new Vector3(0, -90, 0),
		new Vector3(0, 90, 0),
		new Vector3(0, -90, 0),
		new Vector3(0, 90, 0),
		new Vector3(0, -90, 0),
		new Vector3(0, -90, 0),
	};
	
	
	/// <summary>
	/// Slots 0, 1 and 5 are always filled. Slot 2 is added above level 3, slot 3 above level 10 and
	/// slot 4 above level 30, so level 11 gives five riders. Both Level counters rise once per
	/// rider.
	/// </summary>
	void GenerateEnemy(int num)
	{
		GameObject emeryTemp= Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[0].position,Quaternion.identity)as GameObject;
		// With its agent off, the rider moves only through its parent ship.
		emeryTemp.GetComponent<NavMeshAgent>().enabled = false;
		emeryTemp.transform.parent = gameObject.transform;
		emeryTemp.transform.localRotation = Quaternion.Euler(rotations[0]);
		emeryTemp.GetComponent<EenmyPerson>().posId = 0;
		Level.theLevel.enemyNumPersonNow++;
		Level.theLevel.enemyNumTotalNow++;
		
		emeryTemp= Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[1].position,Quaternion.identity)as GameObject;
		emeryTemp.GetComponent<NavMeshAgent>().enabled = false;
		emeryTemp.transform.parent = gameObject.transform;
		emeryTemp.transform.localRotation = Quaternion.Euler(rotations[1]);
		emeryTemp.GetComponent<EenmyPerson>().posId = 1;
		Level.theLevel.enemyNumPersonNow++;
		Level.theLevel.enemyNumTotalNow++;
		
		if(nowLevel > 3)
		{
			emeryTemp= Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[2].position,Quaternion.identity)as GameObject;
			emeryTemp.GetComponent<NavMeshAgent>().enabled = false;
			emeryTemp.transform.parent = gameObject.transform;
			emeryTemp.transform.localRotation = Quaternion.Euler(rotations[2]);
			emeryTemp.GetComponent<EenmyPerson>().posId = 2;
			Level.theLevel.enemyNumPersonNow++;
			Level.theLevel.enemyNumTotalNow++;
		}
		
		if(nowLevel > 10)
		{
			emeryTemp= Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[3].position,Quaternion.identity)as GameObject;
			emeryTemp.GetComponent<NavMeshAgent>().enabled = false;
			emeryTemp.transform.parent = gameObject.transform;
			emeryTemp.transform.localRotation = Quaternion.Euler(rotations[3]);
			emeryTemp.GetComponent<EenmyPerson>().posId = 3;
			Level.theLevel.enemyNumPersonNow++;
			Level.theLevel.enemyNumTotalNow++;
		}
		
		if(nowLevel > 30)
		{
			emeryTemp= Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[4].position,Quaternion.identity)as GameObject;
			emeryTemp.GetComponent<NavMeshAgent>().enabled = false;
			emeryTemp.transform.parent = gameObject.transform;
			emeryTemp.transform.localRotation = Quaternion.Euler(rotations[4]);
			emeryTemp.GetComponent<EenmyPerson>().posId = 4;
			Level.theLevel.enemyNumPersonNow++;
			Level.theLevel.enemyNumTotalNow++;
		}
		
		
		
		emeryTemp= Instantiate(enemyPerson[Random.Range(0,enemyPerson.Length)],standPos[5].position,Quaternion.identity)as GameObject;
		emeryTemp.GetComponent<NavMeshAgent>().enabled = false;
		emeryTemp.transform.parent = gameObject.transform;
		emeryTemp.transform.localRotation = Quaternion.Euler(rotations[5]);
		emeryTemp.GetComponent<EenmyPerson>().posId = 5;
		Level.theLevel.enemyNumPersonNow++;
		Level.theLevel.enemyNumTotalNow++;
	}
	
	
	void Start () {
		// Must be read before GenerateEnemy, which branches on nowLevel.
		nowLevel = MyDefine.nowLevel;
		
		mTransform = gameObject.transform;
		mAgent = mTransform.GetComponent<NavMeshAgent>();
		
		
		// At least one "shipdes" object must exist. With none, des[Random.Range(0,0)] indexes an
		// empty array and throws.
		des = GameObject.FindGameObjectsWithTag("shipdes");
		
		// Array order sets the slot index, so "pos5" becomes slot 3 and "pos7" becomes slot 5.
		standPos = new Transform[]{
			mTransform.FindChild("standPos").transform.FindChild("pos1"),
			mTransform.FindChild("standPos").transform.FindChild("pos2"),
			mTransform.FindChild("standPos").transform.FindChild("pos3"),
			mTransform.FindChild("standPos").transform.FindChild("pos5"),
			mTransform.FindChild("standPos").transform.FindChild("pos6"),
			mTransform.FindChild("standPos").transform.FindChild("pos7"),
		};
		
		GenerateEnemy(1);
		
		mAgent.SetDestination(des[Random.Range(0,des.Length)].transform.position);
	}
	
	void Update () {
		if(!notifi)
		{
			if(mTransform.position.z > -26)
			{
				Destroy(box);
				gameObject.BroadcastMessage("LandBeach",SendMessageOptions.DontRequireReceiver);
				// Halts path following; Resume at leave time continues with a new destination.
				mAgent.Stop();
				notifi = true;
			}
		}
		
		if(notifi)
		{
			theTime += Time.deltaTime;
			if(!startBack && theTime >= waitTimeToBack)
			{
				startBack = true;
				// Looked up only at leave time, and at least one must exist.
				GameObject[] bornPoints = GameObject.FindGameObjectsWithTag("shipbornpos");
				
				mAgent.Resume();
				backToTransform = bornPoints[Random.Range(0, bornPoints.Length)].transform;
				mAgent.SetDestination(backToTransform.position);
			}
			
			if(startBack && Vector3.Distance(mTransform.position,backToTransform.position) < 3)
			{
				// Destroying the ship also removes every rider still parented to it.
				Destroy(gameObject);
			}
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == "ship")
		{
			
		}
	}
}
