using UnityEngine;

/// <summary>
/// A shell: it lives LifeTime seconds at most and, hitting anything but its owner, damages it, explodes and is gone.
/// </summary>
public class Missile : MonoBehaviour
{
    public int Damage = 10;
    public float LifeTime = 3f;
    public GameObject Explosion;
    [HideInInspector]
    public GameObject Owner;

    void Start()
    {
        Destroy(gameObject, LifeTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.transform.root.gameObject == Owner)
        {
            return;
        }
        DamageManager damage = collision.gameObject.GetComponent<DamageManager>();
        if (damage)
        {
            damage.ApplyDamage(Damage);
        }
        if (Explosion)
        {
            Instantiate(Explosion, transform.position, transform.rotation);
        }
        Destroy(gameObject);
    }
}
