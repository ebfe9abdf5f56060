/*
 * Moves a truck toward the object named Player, then freezes it, and drops soldiers beside it.
 * Each copy of Move waits one second, applies one partial turn and a forward velocity, and waits
 * 1.5 seconds. It then zeroes the velocity and MoveSpeed and freezes all rigidbody constraints, so
 * later copies only set zero velocity.
 */
using UnityEngine;
using System.Collections;

public class TruckArmController : MonoBehaviour
{
    public GameObject soldierPrefab;
	private GameObject soldierController;
	private Vector3 pos;
    private float MoveSpeed = 400, RotateSpeed = 2;
    IEnumerator Start()
    {
		soldierController =  GameObject.Find("SoldierController");
        yield return new WaitForSeconds(2.5f);
        StartCoroutine("SpawnSoliders");

    }
    void Update()
    {
        // Update starts a new Move copy every frame.
        StartCoroutine("Move");
    }
    public IEnumerator Move()
    {
        yield return new WaitForSeconds(1f);
        gameObject.rigidbody.rotation = Quaternion.Slerp(gameObject.transform.localRotation, Quaternion.LookRotation(GameObject.Find("Player").transform.localPosition - gameObject.transform.localPosition), RotateSpeed * Time.deltaTime);
        rigidbody.velocity = transform.forward * MoveSpeed * Time.deltaTime;
        yield return new WaitForSeconds(1.5f);
        gameObject.rigidbody.velocity = Vector3.zero;
        MoveSpeed = 0;
        gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }
	
	IEnumerator SpawnSoliders(){
		// Spawns one soldier per second, BaseSoldierNumber times, at the truck's y and z and at a
		// random x within Distance on either side. For example, Distance 3 at x 10 gives an x from
		// 7 to 13.
		for(int i = 0; i < soldierController.GetComponent<SpawnSoldier>().BaseSoldierNumber; i++){
				if (gameObject){
					pos = new Vector3( Random.Range(gameObject.transform.position.x - soldierController.GetComponent<SpawnSoldier>().Distance, gameObject.transform.position.x + soldierController.GetComponent<SpawnSoldier>().Distance), gameObject.transform.position.y, gameObject.transform.position.z);
					Instantiate(soldierPrefab, pos, Quaternion.identity);
				}
				yield return new WaitForSeconds(1);
		}
	}
}
