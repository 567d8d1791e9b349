/// <summary>
/// Enemy weapon controller that samples the player's target position into four slots in rotation,
/// one sample every waitTime seconds, and aims at the slot due to be overwritten next, which is the
/// oldest sample, so shots trail a moving target. Attack limits the rate with fireRate and rolls
/// against hitPercentage, a roll skipped for friendly targets. It then fires one or both guns
/// through GunShooter. Misses aimed at a Player-parented target go instead to one of three decoy
/// children chosen in Start by altitude. Awake must find a Player-tagged object with child
/// "theTarget" before Start reads its position.
/// </summary>
[System.Serializable]
public class EnemyShoot : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform target;

    private float nextAttackTime;

    private float damage;

    public float force;

    public float fireRate;

    public GunShooter fire;

    public bool doubleGun;

    public UnityEngine.GameObject tracer;

    public UnityEngine.GameObject tracer1;

    public UnityEngine.Transform shootPos;

    public UnityEngine.Transform shootPos1;

    /// <summary>
    /// Compared with a roll from 1 to 100, so 0 never hits and 100 or more always hits.
    /// </summary>
    public int hitPercentage;

    public int percentage;

    private UnityEngine.Vector3 fireDirection;

    private UnityEngine.Vector3 TargetPos;

    public float waitTime = 0.5f;

    private UnityEngine.Vector3 p1 = UnityEngine.Vector3.zero;

    private UnityEngine.Vector3 p2 = UnityEngine.Vector3.zero;

    private UnityEngine.Vector3 p3 = UnityEngine.Vector3.zero;

    private UnityEngine.Vector3 p4 = UnityEngine.Vector3.zero;

    /// <summary>
    /// Number of the slot written next, kept in 1–4; SprayDirection reads the same slot, the oldest
    /// sample.
    /// </summary>
    private int id;

    private float theTime;

    private UnityEngine.Transform[] nullTarget1;

    private bool isPlane;

    /// <summary>
    /// True when the current target's parent is not tagged Player; such shots always count as hits.
    /// </summary>
    private bool objectIsFriend;

    public virtual void SetHitPercentage(int percentage)
    {
        hitPercentage = percentage;
    }

    public virtual void SetDamage(int damage1)
    {
        damage = damage1;
    }

    public virtual void Awake()
    {
        this.target = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget");
    }

    public virtual void Start()
    {
        p1 = this.target.position;
        p2 = this.target.position;
        p3 = this.target.position;
        p4 = this.target.position;
        id = 1;
        nullTarget1 = new UnityEngine.Transform[3];

        // Enemies spawned above a height of 5 use the airborne decoy set.
        if (transform.position.y > 5)
            isPlane = true;

        if (isPlane)
        {
            nullTarget1[0] = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("thenullTarget4");
            nullTarget1[1] = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("thenullTarget5");
            nullTarget1[2] = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("thenullTarget6");
        }
        else
        {
            nullTarget1[0] = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("thenullTarget1");
            nullTarget1[1] = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("thenullTarget5");
            nullTarget1[2] = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("thenullTarget4");
        }
    }

    public virtual void ChangeShootTarget(UnityEngine.Transform shootTarget)
    {
        if (shootTarget == null)
        {
            this.target = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.FindChild("theTarget");
            objectIsFriend = false;
        }
        else
        {
            this.target = shootTarget;
            // A custom target counts as friendly only when its parent is not the Player.
            if (this.target.parent.tag == "Player")
                objectIsFriend = false;
            else
                objectIsFriend = true;
        }
    }

    public virtual void Update()
    {
        if (this.target == null)
            return;

        theTime += UnityEngine.Time.deltaTime;

        // With waitTime 0.5, slots fill at t−1.5 (p2), t−1.0 (p3), t−0.5 (p4) and t (p1); id then
        // becomes 2, so aiming uses p2, between 1.5 and 2 seconds old.
        if (theTime >= waitTime)
        {
            theTime = 0;
            if (id == 1)
                p1 = this.target.position;
            else if (id == 2)
                p2 = this.target.position;
            else if (id == 3)
                p3 = this.target.position;
            else if (id == 4)
                p4 = this.target.position;

            id++;

            if (id > 4)
                id = 1;
        }
    }

    public virtual void Attack(bool isTrue)
    {
        if (UnityEngine.Time.time >= nextAttackTime)
        {
            // For example, firing at time 3.0 with fireRate 0.2 allows the next shot at 3.2.
            nextAttackTime = UnityEngine.Time.time + fireRate;
            bool isHit;
            if (objectIsFriend)
                isHit = true;
            else
                if (UnityEngine.Random.Range(1, 101) <= hitPercentage)
                    isHit = true;
                else
                    isHit = false;
            if (!isHit)
            {
                // Misses always pass false as the first argument, whatever the caller gave; hits
                // pass isTrue through.
                fire.Fire(false, 0, damage, force, tracer, SprayDirection(isHit, false), shootPos.position);
                if (doubleGun)
                    fire.Fire(false, 0, damage, force, tracer1, SprayDirection(isHit, true), shootPos1.position);
            }
            else
            {
                fire.Fire(isTrue, 0, damage, force, tracer, SprayDirection(isHit, false), shootPos.position);
                if (doubleGun)
                    fire.Fire(isTrue, 0, damage, force, tracer1, SprayDirection(isHit, true), shootPos1.position);
            }
        }
    }

    public virtual UnityEngine.Vector3 SprayDirection(bool isHit, bool isTheOtherGun)
    {
        // Random.Range(0, 3) picks decoy index 0, 1 or 2. A miss on a friendly target still aims
        // at the lagged sample.
        if (!isHit && this.target.parent.tag == "Player")
        {
            int slot = UnityEngine.Random.Range(0, 3);
            TargetPos = nullTarget1[slot].position;
        }
        else
            if (id == 1)
            TargetPos = p1;
        else if (id == 2)
            TargetPos = p2;
        else if (id == 3)
            TargetPos = p3;
        else if (id == 4)
            TargetPos = p4;

        // Returns an unnormalized vector from the chosen muzzle to the aim point.
        return !isTheOtherGun ? (TargetPos - shootPos.position) : (TargetPos - shootPos1.position);
    }
}
