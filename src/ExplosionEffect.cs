/*
 * On start, plays a random clip from Sounds at this position, spawns exp and pushes each listed
 * object that has a rigidbody. It then destroys the listed objects and itself after LifeTimeObject
 * seconds.
 */
using UnityEngine;

public class ExplosionEffect : MonoBehaviour 
{
    public Vector3 Force;
    public GameObject[] explosionObjs;
    public GameObject exp;
    public AudioClip[] Sounds;
    public float LifeTimeObject = 1.0f;
    
	// Use this for initialization
	void Start () 
    {
        // The length check avoids indexing an empty array.
        if (Sounds.Length > 0)
        {
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
        }

        for (int i = 0; i < explosionObjs.Length; i++)
        {
            if (explosionObjs[i].rigidbody)
            {
                // One exp instance is spawned for each object with a rigidbody, all at this
                // effect's position.
                Instantiate(exp,transform.position,transform.rotation);
                explosionObjs[i].rigidbody.AddForce(Vector3.forward * 10f);
            }

            // Objects without a rigidbody are still destroyed on the same timer.
            Destroy(explosionObjs[i], LifeTimeObject);
        }
        Destroy(this.gameObject, LifeTimeObject);
	}
}
