using UnityEngine;

/// <summary>
/// Hit points of an enemy; at 0 its dead replacement takes its place and the object is removed.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int HP = 10;
    public GameObject DeadReplacement;

    public void ApplyDamage(int damage)
    {
        if (HP <= 0)
        {
            return;
        }
        HP -= damage;
        if (HP <= 0)
        {
            if (DeadReplacement)
            {
                Instantiate(DeadReplacement, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
    }
}
