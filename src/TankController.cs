/*
 * Drives an enemy tank through three phases in FixedUpdate: approaching the object named Player,
 * shooting when the cooldown allows, and wandering to a side point. The flags moveObject, canShoot
 * and moveAround select the phase. Coroutines are started on each physics step and change these
 * flags after their waits, so several copies can run at once. Bumping into another Tank stops the
 * tank and starts a wander.
 */
using UnityEngine;
using System.Collections;

public class TankController : EnemyBaseController
{
    public float MoveSpeed, RotateSpeed;
    public GameObject Effect;
    public float radius;
    public float tankDistance;
    private Vector3 pos_1, pos_2, localPos;
    public WeaponController weaponControl;
    public float maxDistance;
    public AudioClip[] Sounds; // 0: Crash; 1: Cannon
    private bool moveObject = true, moveAround;
    public bool InControl = false;
    private float speed;

	/// <summary>
	/// Starts with shooting disabled and the first weapon slot selected; canShoot and shootEffect
	/// come from EnemyBaseController.
	/// </summary>
	public void Awake(){
        canShoot = false;
        shootEffect.SetActive(false);
        weaponControl.CurrentWeapon = 0;
	}
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("Tank"))
        {
            rigidbody.velocity = Vector3.zero;
            speed = 0;
            StartCoroutine("MoveAround");
        }
    }
    public IEnumerator Shoot()
    {
        // The cooldown advances every physics step in FixedUpdate and resets to 0 after a shot.
        if (shootTime >= fireRate)
        {
            weaponControl.GetCurrentWeapon().Shoot();
            AudioSource.PlayClipAtPoint(Sounds[1], transform.position);
            shootTime = 0;
            yield return new WaitForSeconds(1.5f);
        }
        // If the cooldown was not ready, these flags switch to wandering at once; otherwise they
        // switch after the 1.5 second wait.
        canShoot = false;
        moveObject = false;
        moveAround = true;
        yield return new WaitForSeconds(1.5f);
    }
    public IEnumerator MoveAround()
    {
        speed = MoveSpeed;
        canShoot = false;
        // The integer Random.Range excludes its upper bound, so the offset is 1 to 4. For example,
        // 3 gives the points (x+3, z-3) and (x-3, z+3).
        int randomX = Random.Range(1,5);
        pos_1 = new Vector3(gameObject.transform.localPosition.x + randomX , gameObject.transform.position.y, gameObject.transform.localPosition.z - randomX);
        pos_2 = new Vector3(gameObject.transform.localPosition.x - randomX , gameObject.transform.position.y, gameObject.transform.localPosition.z + randomX);

        float dis_1 = Vector3.Distance(pos_1, GameObject.Find("Player").transform.localPosition);
        float dis_2 = Vector3.Distance(pos_2, GameObject.Find("Player").transform.localPosition);
        // A positive difference means pos_1 is farther from the player, so the tank heads there; a
        // tie picks pos_2.
        float range = dis_1 - dis_2;
        if(range > 0)
        {
            yield return new WaitForSeconds(1.5f);
            gameObject.rigidbody.rotation = Quaternion.Slerp(gameObject.transform.localRotation, Quaternion.LookRotation(pos_1 - gameObject.transform.localPosition), RotateSpeed * Time.deltaTime);
        } else {
            yield return new WaitForSeconds(1.5f);
            gameObject.rigidbody.rotation = Quaternion.Slerp(gameObject.transform.localRotation, Quaternion.LookRotation(pos_2 - gameObject.transform.localPosition), RotateSpeed * Time.deltaTime);            
        }
        rigidbody.velocity = transform.forward * speed * Time.deltaTime;
		yield return new WaitForSeconds (1.5f);
		float distance = Vector3.Distance (GameObject.Find ("Player").transform.localPosition, gameObject.transform.position);
		// Wandering ends only once the player is at least maxDistance away; the next step then
		// approaches again.
		if (distance >= maxDistance) {
			moveObject = true;
			moveAround = false; 
				}
	}	
    public IEnumerator MoveToObject()
    {
        canShoot = false;
		speed = MoveSpeed;
		yield return new WaitForSeconds (2.5f);
		rigidbody.velocity = transform.forward * speed * Time.deltaTime;
		// Slerp with RotateSpeed times the frame time turns the tank only part of the way, and the
		// copies started on each step add up to the full turn.
		gameObject.rigidbody.rotation = Quaternion.Slerp (gameObject.transform.localRotation, Quaternion.LookRotation(GameObject.Find("Player").transform.localPosition - gameObject.transform.localPosition), RotateSpeed * Time.deltaTime);
        rigidbody.velocity = transform.forward * speed * Time.deltaTime;
    }

    void Start()
    {
    }
    void Update()
    {
    }

    void FixedUpdate()
    {
        // shootTime grows by the physics step on each call, so with a fireRate of 2 a shot becomes
        // possible about 2 seconds after the last reset.
        shootTime += Time.deltaTime;
        float distance = Vector3.Distance(GameObject.Find("Player").transform.localPosition, gameObject.transform.position);
        if (moveObject == true)
        {
            StartCoroutine("MoveToObject");
            // Inside radius the approach stops, but canShoot is still set true below, so the next
            // step enters the shooting branch.
            if (distance <= radius)
            {
                moveObject = false;
                speed = 0;
            }

            canShoot = true;
        }
        else
        {
            if (canShoot == true)
            {
                speed = 0;
                moveObject = false;
                // Shoot runs up to its first wait right away, so a ready cooldown fires on this
                // step.
                StartCoroutine("Shoot");
                canShoot = false;
                moveAround = true;
            }
        }
        if (moveAround == true)
        {
           
            // A new MoveAround copy starts on each step while wandering, and each copy rerolls its
            // side points.
            StartCoroutine("MoveAround");
            canShoot = false;
        }
    }
}
