/*
 * Throws the object with an explosion force while it plays a falling and then a landing animation,
 * and destroys it after 1.2 seconds. Start runs both coroutines side by side.
 */
using UnityEngine;
using System.Collections;

public class ExplosionDead : MonoBehaviour 
{
	// Use this for initialization
    void Start () 
    {
		StartCoroutine("Dead");
        StartCoroutine("AnimationDead");
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    IEnumerator AnimationDead()
    {
        animation.Play("soldierFalling");
        yield return new WaitForSeconds(0.8f);
        animation.Play("soldierLanding");
    }

    IEnumerator Dead()
    {
        // The blast is centred on the object itself, with radius 10 and an upward modifier of 3.
        rigidbody.AddExplosionForce(2300, transform.position, 10, 3);
        yield return new WaitForSeconds(1.2f);
        Destroy(this.gameObject);
    }
}
