using UnityEngine;

/// <summary>
/// Launches its missile prefab from its own position and facing, no faster than FireRate.
/// </summary>
public class WeaponLauncher : MonoBehaviour
{
    public GameObject MissilePrefab;
    public float FireRate = 0.2f;
    public float Speed = 30f;
    private float nextFireTime;

    public bool Shoot()
    {
        if (Time.time < nextFireTime)
        {
            return false;
        }
        nextFireTime = Time.time + FireRate;
        GameObject missile = Instantiate(MissilePrefab, transform.position, transform.rotation) as GameObject;
        missile.GetComponent<Missile>().Owner = transform.root.gameObject;
        missile.rigidbody.velocity = transform.forward * Speed;
        return true;
    }
}
