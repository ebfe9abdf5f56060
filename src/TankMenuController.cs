/*
 * Fires a menu tank's current weapon on every physics step and turns it partly toward the object
 * named Player. Each step starts MoveToObject, which starts Rotate after half a second. Rotate
 * waits another half second, zeroes moveSpeed and applies one partial Slerp turn.
 */
using UnityEngine;
using System.Collections;

public class TankMenuController : MonoBehaviour
{
    public float moveSpeed, rotateSpeed;
    public WeaponController weaponControl;
    public AudioClip[] Sounds; // 0: Crash; 1: Cannon
    void Start()
    {
      
    }
    public IEnumerator MoveToObject()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("Rotate");
    }
    public IEnumerator Rotate()
    {
        yield return new WaitForSeconds(0.5f);
        moveSpeed = 0;
        gameObject.rigidbody.rotation = Quaternion.Slerp(gameObject.transform.localRotation, Quaternion.LookRotation(GameObject.Find("Player").transform.localPosition - gameObject.transform.localPosition), rotateSpeed * Time.deltaTime);
    }
    void FixedUpdate()
    {
        StartCoroutine("MoveToObject");
        weaponControl.GetCurrentWeapon().Shoot();       
    }
}
