/*
 * Fires hitscan shots for a unit: Attack aims from firePos at a target point and calls Fire with a
 * fixed damage of 10. Fire raycasts up to 1000 units against layerMask, emits a tracer on some
 * shots, and sends damage and the shooter's transform up the hit object's hierarchy. It also hands
 * decal data to the EffectsManager and plays a one-shot copy of this object's audio clip. Start
 * must run first, since it caches effectsManager.
 */
using UnityEngine;
[System.Serializable]
public class FriendFire:MonoBehaviour{
private EffectsManager effectsManager;
private int shotCountTracer = 0;
public GameObject tracer;
/// <summary>
/// Shots between tracers: with 3, the counter reaches 3 on every third shot and resets; 1 or less
/// shows one on every shot.
/// </summary>
public int traceEvery = 1;
public LayerMask layerMask; 
public bool isTank;
public GameObject explosionEffect;
private Transform mTransform;
public Transform firePos;
public void Start () {
effectsManager = GameObject.FindWithTag("Manager").GetComponent(typeof(EffectsManager)) as EffectsManager;
mTransform = transform;
}
public void Attack(Vector3 shootEnemy){
Fire(true, 10, shootEnemy- firePos.position, firePos.position);
}
public void Fire (bool isTrue, float damage, Vector3 direction, Vector3 firePosition) {
RaycastHit hit;
bool isHit;
isHit = Physics.Raycast (firePosition, direction, out hit, 1000.0f, layerMask);
shotCountTracer++;
if (tracer!=null && traceEvery <= shotCountTracer ){
	shotCountTracer = 0 ;
		if (isHit)
		tracer.transform.LookAt (hit.point);
	else
		tracer.transform.LookAt (transform.position + 90 * direction);		
	
     	 (tracer.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).Emit();
     	 (tracer.GetComponent(typeof(ParticleEmitter))as ParticleEmitter).Simulate (0.02f);
  }
if (isHit ){
// Damage is sent only when isTrue; Attack always passes true.
if (isTrue){
 	 	hit.collider.SendMessageUpwards ("ApplyDamagePlayer", damage, SendMessageOptions.DontRequireReceiver); 
 	 	 hit.collider.SendMessageUpwards("Direction", transform,SendMessageOptions.DontRequireReceiver);
 	 	}
   	 	 }      	
if (isHit && hit.transform.gameObject.GetComponent(typeof(UseEffects))){
Quaternion rotation;
rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
int decalProperty;
decalProperty = (hit.transform.gameObject.GetComponent(typeof(UseEffects)) as UseEffects).setIndex;
UnityScript.Lang.Array arrayVar;
// Decal data is packed as point, rotation, hit transform, normal, then the hit's setIndex.
arrayVar= new UnityScript.Lang.Array (new object[]{hit.point,rotation,hit.transform,hit.normal,decalProperty});
effectsManager.SendMessage("ApplyDecal",arrayVar, SendMessageOptions.DontRequireReceiver);
	if(isTank && explosionEffect !=null)
		Instantiate(explosionEffect, hit.point, rotation);
	}
	 	
	  	BroadcastMessage ("MuzzleFlash", true , SendMessageOptions.DontRequireReceiver);
    	GameObject gunShotObject = new GameObject("GunShot");	
    	gunShotObject.transform.position = transform.position;
    	// Parenting keeps the sound on the shooter; the destructor's timeout is the clip length
    	// plus 0.1 seconds.
    	gunShotObject.transform.parent = transform ; 
    	(gunShotObject.AddComponent(typeof(TimedObjectDestructorDB))as TimedObjectDestructorDB).timeOut =  audio.clip.length  + 0.1f;
    	AudioSource source = gunShotObject.AddComponent(typeof(AudioSource)) as AudioSource;
    	source.clip = audio.clip;
    	source.volume = audio.volume;
    	source.pitch = audio.pitch;
    	source.Play();
    	source.loop = false ;
    	source.rolloffMode = AudioRolloffMode.Linear ; 
 }
 }
