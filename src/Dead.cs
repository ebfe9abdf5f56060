/*
 * Plays one of two death animations at random when the object starts, then destroys the object two
 * seconds later from a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Dead : MonoBehaviour 
{
	// Use this for initialization
    void Start () 
    {
        StartCoroutine("dead");
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    IEnumerator dead()
    {
        // The integer form of Random.Range excludes its upper bound, so this gives 0 or 1 with
        // equal chance.
        int deathAnimation = Random.Range(0,2);

        if (deathAnimation == 0)
        {
            animation.Play("soldierDieBack");
        }
        else
        {
            animation.Play("soldierDieFront");
        }
        
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);
    }
}
