/*
 * Fires one raycast shot from a given position and direction, then applies its effects: an
 * occasional tracer, damage, a decal or explosion, a muzzle-flash message and a one-shot sound. In
 * tank mode a hit deals distance-scaled splash damage to the player's target point and to the
 * first two "friend"-tagged objects; otherwise it sends full damage to whatever was hit, but only
 * when isTrue. Start caches the player, its "theTarget" child and the effects manager, so it must
 * run before Fire.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GunShooter : MonoBehaviour
{
    private EffectsManager effectsManager;
    /// <summary>
    /// Counts shots since the last tracer and resets to zero when one is emitted.
    /// </summary>
    private int shotCountTracer;
    public int traceEvery = 1;
    public LayerMask layerMask;
    private Transform playerTransform;
    private Transform playerTargetTransform;
    public bool isTank;
    public GameObject explosionEffect;
    /// <summary>
    /// Splash radius for tank shots; friends use this plus one.
    /// </summary>
    public int hitDistance = 4;

    public virtual void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        playerTargetTransform = playerTransform.FindChild("theTarget").transform;
        effectsManager = (EffectsManager)GameObject.FindWithTag("Manager").GetComponent(typeof(EffectsManager));
    }

    public virtual void ChangeDistance(int dis)
    {
        Debug.Log("change dis");
        hitDistance = dis;
    }

    public virtual void Fire(bool isTrue, int penetration, float damage, float force, GameObject tracer, Vector3 direction, Vector3 firePosition)
    {
        RaycastHit hit;
        // Only colliders on layers in layerMask, within 1000 units, can be hit.
        var anyHit = Physics.Raycast(firePosition, direction, out hit, 1000, layerMask);

        shotCountTracer++;

        // The counter rises even when tracer is null; with traceEvery 3, every third shot emits
        // one.
        if(tracer != null && traceEvery <= shotCountTracer)
        {
            shotCountTracer = 0;


            if(anyHit)
                tracer.transform.LookAt(hit.point);
            else
                tracer.transform.LookAt(transform.position + 90 * direction);

            ((ParticleEmitter)tracer.GetComponent(typeof(ParticleEmitter))).Emit();
            ((ParticleEmitter)tracer.GetComponent(typeof(ParticleEmitter))).Simulate(0.02f);
        }
        

        if (anyHit)
        {
            if (isTank)
            {
                var distToPlayer = Vector3.Distance(hit.point, playerTargetTransform.position);
                float dmg = 0;

                if (distToPlayer < hitDistance)
                {
                    // Linear falloff: hitDistance 4, distance 1, damage 100 gives (1 - 0.25) * 100
                    // = 75.
                    dmg = (1f - (distToPlayer / hitDistance)) * damage;
                    playerTransform.SendMessage("ApplyDamage", dmg, SendMessageOptions.DontRequireReceiver);
                }

                GameObject[] friends = GameObject.FindGameObjectsWithTag("friend");
                if (friends.Length > 0)
                {
                    distToPlayer = Vector3.Distance(hit.point, friends[0].transform.position);

                    if (distToPlayer < hitDistance + 1)
                    {
                        // Friends take doubled damage over a radius of hitDistance + 1: distance 1
                        // with hitDistance 4 and damage 100 gives 0.8 * 200 = 160.
                        dmg = (1f - (distToPlayer / (hitDistance + 1))) * damage * 2;
                        friends[0].SendMessage("ApplyDamage", dmg, SendMessageOptions.DontRequireReceiver);
                    }
                }

                if (friends.Length > 1)
                {
                    distToPlayer = Vector3.Distance(hit.point, friends[1].transform.position);

                    if (distToPlayer < hitDistance + 1)
                    {
                        dmg = (1f - (distToPlayer / (hitDistance + 1))) * damage * 2;
                        friends[1].SendMessage("ApplyDamage", dmg, SendMessageOptions.DontRequireReceiver);
                    }
                }

            }
            else
            {

                if (isTrue)
                {
                    hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
                    // Passes this shooter's transform to receivers up the hit object's hierarchy.
                    hit.collider.SendMessageUpwards("Direction", transform, SendMessageOptions.DontRequireReceiver);
                }
            }

        }

        if (anyHit)
        {
            // Only the non-tank branch changes this, so tank explosions spawn with identity
            // rotation.
            Quaternion decalRot = Quaternion.identity;
            if (!isTank)
            {
                if (hit.transform.gameObject.GetComponent(typeof(UseEffects)))
                {
                    decalRot = Quaternion.FromToRotation(Vector3.up, hit.normal);

                    var index = ((UseEffects)hit.transform.gameObject.GetComponent(typeof(UseEffects))).setIndex;

                    // Packed in this order: point, rotation, hit transform, normal, effect set
                    // index.
                    Array args = new Array(new object[] { hit.point, decalRot, hit.transform, hit.normal, index });
                    effectsManager.SendMessage("ApplyDecal", args, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (isTank)
            {
                if (explosionEffect != null)
                    Instantiate(explosionEffect, hit.point, decalRot);
            }
        }

        BroadcastMessage("MuzzleFlash", true, SendMessageOptions.DontRequireReceiver);

        GameObject go = new GameObject("GunShot");

        go.transform.position = transform.position;
        go.transform.parent = transform;

        // Removes the sound object once the clip has finished; reads the clip from this object's
        // own AudioSource, which must exist.
        TimedObjectDestructorDB objectDestructor = (TimedObjectDestructorDB)go.AddComponent(typeof(TimedObjectDestructorDB));
        objectDestructor.timeOut = audio.clip.length + .1f;

        AudioSource instance = (AudioSource)go.AddComponent(typeof(AudioSource));
        instance.clip = audio.clip;
        instance.volume = audio.volume;
        instance.pitch = audio.pitch;
        instance.Play();
        instance.loop = false;
        instance.rolloffMode = AudioRolloffMode.Linear;
    }
}
