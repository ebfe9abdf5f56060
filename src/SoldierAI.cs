/*
 * Moves an enemy soldier in a cycle run from FixedUpdate. It chases the player while outside a
 * random shooting range, stops and fires once inside it, then walks to a random nearby point
 * before chasing again. The flags canShoot, isMove, moveAround, isShoot and isRun carry this state
 * between FixedUpdate and the Shoot and MoveAround coroutines. A soldier lifted above height 20
 * takes damage every frame.
 */
using UnityEngine;
using System.Collections;

public class SoldierAI : MonoBehaviour 
{

    public GameObject shootEffect;
    public int damage = 1;

	/// <summary>
	/// Found once in Start by the Player tag; every movement step measures against it.
	/// </summary>
	private Transform Player;
	
    public float rotationSpeed;
    public float moveSpeed;
    
    /// <summary>
    /// Bounds for rangeShoot, which is drawn once per soldier in Start, so soldiers stop at
    /// different distances: anywhere from 10 to 20 with the defaults.
    /// </summary>
    public float rangeShootMin = 10f;
    public float rangeShootMax = 20f;

    /// <summary>
    /// Half the width of the square around the soldier from which retreat points are drawn.
    /// </summary>
    public float radiusMoveAround;

    private bool moveAround;

    private bool canShoot;
    private bool AvoidTank;

    /// <summary>
    /// isMove means a retreat point is being searched for, isShoot means damage was already dealt
    /// this cycle, and isRun means the soldier is retreating, which disables the in-range halt.
    /// </summary>
    private bool isMove;
    private bool isShoot;
    private bool isAvoidTank;
    private bool isRun;

    private Quaternion targetRotation;
    private Vector3 targetPosition;
    private float rangeShoot;

    private Vector3 hitTank;
    private float distanceTank;

	// Use this for initialization
	void Start () 
    {
		Player = GameObject.FindGameObjectWithTag("Player").transform;
        animation.Play("soldierRun");
        rangeShoot = Random.Range(rangeShootMin, rangeShootMax);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Above height 20 the soldier takes 1 damage for each frame it stays there.
        if (this.gameObject.transform.position.y > 20f)
        {
            this.gameObject.GetComponent<DamageManager>().ApplyDamage(1);
        }
	}

    void FixedUpdate()
    {
        // Phases in priority order: the retreat-point search (isMove), the walk to that point
        // (moveAround), and otherwise chasing and shooting.
        if (isMove)
        {
            // A candidate point within radiusMoveAround of the soldier is drawn each step. It is
            // kept only once it lies farther than rangeShoot from the player, so the soldier
            // retreats out of range.
            float posX = Random.Range(this.gameObject.transform.position.x - radiusMoveAround, this.gameObject.transform.position.x + radiusMoveAround);
            float posZ = Random.Range(this.gameObject.transform.position.z - radiusMoveAround, this.gameObject.transform.position.z + radiusMoveAround);
            Vector3 Velocity = rigidbody.velocity;
            // Velocity follows the facing and is scaled by deltaTime, so moveSpeed must be large:
            // 200 at a 0.02 physics step gives 4 units per second. The y component is left alone,
            // so gravity still acts.
            Velocity.x = transform.forward.x * moveSpeed * Time.deltaTime;
            Velocity.z = transform.forward.z * moveSpeed * Time.deltaTime;
            rigidbody.velocity = Velocity;
            if (Vector3.Distance(new Vector3(posX, this.gameObject.transform.position.y, posZ), Player.position) > rangeShoot)
            {
                targetPosition = new Vector3(posX, this.gameObject.transform.position.y, posZ);
                isMove = false;
            }
        }
        else if (moveAround)
        {
            // Started on every physics step while moveAround holds. Each run makes one steering
            // step and then ends after a one-second wait.
            StartCoroutine("MoveAround");
        }
        else
        {
            // LookAt turns the soldier straight to the player on every step, with no smoothing.
            this.gameObject.transform.LookAt(Player.position);
            animation.Play("soldierSprint");

            targetRotation = Quaternion.LookRotation(Player.position - this.gameObject.transform.position);
            Debug.DrawLine(this.gameObject.transform.position, Player.position);
            Vector3 Velocity = rigidbody.velocity;
            Velocity.x = transform.forward.x * moveSpeed * Time.deltaTime;
            Velocity.z = transform.forward.z * moveSpeed * Time.deltaTime;
            rigidbody.velocity = Velocity;
            rigidbody.AddRelativeForce(Vector3.forward * moveSpeed * Time.deltaTime);
            // canShoot is set by the range check in an earlier step, so firing begins one physics
            // step after the soldier enters range.
            if (canShoot)
            {
                StartCoroutine("Shoot");
            }
        }

        // Inside rangeShoot and not retreating, the soldier halts and is allowed to shoot;
        // otherwise it keeps moving forward. isRun stays true from the end of Shoot until
        // MoveAround reaches its point.
        if (Vector3.Distance(this.gameObject.transform.position,Player.position) < rangeShoot && !isRun)
        {
            rigidbody.velocity = Vector3.zero;
            canShoot = true;
        }
        else
        {
            Vector3 Velocity = rigidbody.velocity;
            Velocity.x = transform.forward.x * moveSpeed * Time.deltaTime;
            Velocity.z = transform.forward.z * moveSpeed * Time.deltaTime;
            rigidbody.velocity = Velocity;
        }
        
    }

    public IEnumerator Shoot()
    {
        // Tries one retreat point and sets isMove, so that FixedUpdate keeps searching until it
        // finds a point beyond rangeShoot.
        if (canShoot)
        {
            float posX = Random.Range(this.gameObject.transform.position.x - radiusMoveAround, this.gameObject.transform.position.x + radiusMoveAround);
            float posZ = Random.Range(this.gameObject.transform.position.z - radiusMoveAround, this.gameObject.transform.position.z + radiusMoveAround);
            if (Vector3.Distance(new Vector3(posX, this.gameObject.transform.position.y, posZ), Player.position) > rangeShoot)
            {
                targetPosition = new Vector3(posX, this.gameObject.transform.position.y, posZ);
            }
            isMove = true;
        }

        // FixedUpdate starts Shoot again on every step while canShoot holds, so isShoot limits
        // player damage to once per cycle. MoveAround clears it on arrival.
        if (!isShoot)
        {
            GameController.instance.playerControl.ApplyNormalDamage(damage);
        }
        isShoot = true;


        this.rigidbody.velocity = Vector3.zero;
        // All rotation is frozen while firing; afterwards only X and Z stay frozen so that the
        // soldier can turn to walk.
        this.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        animation.Play("soldierFiring");
        shootEffect.SetActive(true);
        yield return new WaitForSeconds(1f);
        shootEffect.SetActive(false);
        animation.Play("soldierSprint");
        this.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        Vector3 Velocity = rigidbody.velocity;
        Velocity.x = transform.forward.x * moveSpeed * Time.deltaTime;
        Velocity.z = transform.forward.z * moveSpeed * Time.deltaTime;
        rigidbody.velocity = Velocity;
        // Ending the shot moves FixedUpdate into the walk-to-point phase and marks the soldier as
        // retreating.
        canShoot = false;
        moveAround = true;
        isRun = true;
        
    }

    public IEnumerator MoveAround()
    {
        // Turns part of the way toward targetPosition on each call: rotationSpeed 5 at a 0.02 step
        // covers 10% of the remaining angle.
        targetRotation = Quaternion.LookRotation(targetPosition - this.gameObject.transform.position);
        rigidbody.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
        Debug.DrawLine(this.gameObject.transform.position, targetPosition);      
        Vector3 Velocity = rigidbody.velocity;
        Velocity.x = transform.forward.x * moveSpeed * Time.deltaTime;
        Velocity.z = transform.forward.z * moveSpeed * Time.deltaTime;
        rigidbody.velocity = Velocity;
        Quaternion rotation = rigidbody.rotation;
        // Levelling the facing keeps the soldier from tipping forward as it turns.
        Vector3 facing = rotation * Vector3.forward;
        rotation = Quaternion.LookRotation(new Vector3(facing.x, 0f, facing.z));
        rigidbody.rotation = rotation;        
        // Within 2 units of the point the cycle resets, so the next FixedUpdate chases the player
        // again.
        if (Vector3.Distance(this.gameObject.transform.position, targetPosition) < 2f)
        {
            this.rigidbody.velocity = Vector3.zero;
            moveAround = false;
            isShoot = false;
            isRun = false;
            animation.Play("soldierIdle");
        }
        // The wait only delays the coroutine's end; the steering above has already been applied.
        yield return new WaitForSeconds(1);
    }
}
