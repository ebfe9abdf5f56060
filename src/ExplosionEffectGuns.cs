using UnityEngine;
using System.Collections;

/// <summary>
/// Like ExplosionEffect, but waits half a second and scatters the parts with randomized explosion
/// forces.
/// </summary>
public class ExplosionEffectGuns : MonoBehaviour 
{
    public Vector3 Force;
    public GameObject[] explosionObjs;
    public GameObject exp;
    public AudioClip[] Sounds;
    public float LifeTimeObject = 1.0f;
    
	// Use this for initialization
	void Start () 
    {
        if (Sounds.Length > 0)
        {
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
        }

        StartCoroutine("Destroy");
	}

    /// <summary>
    /// This coroutine is named Destroy; the calls inside with arguments still go to Object.Destroy.
    /// </summary>
    public IEnumerator Destroy()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < explosionObjs.Length; i++)
        {
            if (explosionObjs[i].rigidbody)
            {
                Instantiate(exp, transform.position, transform.rotation);
                // Each axis of Force sets a symmetric range, e.g. x = 3 gives -3 to 3; the result
                // offsets the explosion centre from this effect's position.
                Vector3 force = new Vector3(Random.Range(-Force.x, Force.x), Random.Range(-Force.y, Force.y), Random.Range(-Force.z, Force.z));
                explosionObjs[i].rigidbody.AddExplosionForce(100f, transform.position + force, 2f, 2f);
            }

            Destroy(explosionObjs[i], LifeTimeObject);
        }
        // Removal is scheduled LifeTimeObject after the half-second wait, so the effect lives 1.5
        // seconds by default.
        Destroy(this.gameObject, LifeTimeObject);
    }
}
