using UnityEngine;

/// <summary>
/// Holds the launchers of one tank or aircraft, each on its own child object, and fires the selected one.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public WeaponLauncher[] WeaponLists;
    public int CurrentWeapon = 0;

    public WeaponLauncher GetCurrentWeapon()
    {
        return WeaponLists[CurrentWeapon];
    }

    public void LaunchWeapon()
    {
        GetCurrentWeapon().Shoot();
    }

    public void LaunchWeapon(int index)
    {
        WeaponLists[index].Shoot();
    }

    public void SwitchWeapon()
    {
        CurrentWeapon = (CurrentWeapon + 1) % WeaponLists.Length;
    }
}
