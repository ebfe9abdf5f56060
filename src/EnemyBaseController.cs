/*
 * Holds an enemy's shooting settings; Init clears the shot timer and StartShoot turns firing on.
 */
using UnityEngine;

public class EnemyBaseController : MonoBehaviour
{
    public bool canShoot;
    public float fireRate;
    public int damage;
    public GameObject shootEffect;
    public float shootTime;

    public void Init()
    {
        shootTime = 0f;
    }

    void StartShoot()
    {
        canShoot = true;
    }
}
