/*
 * Keeps the player's health and four ammo counts in static fields. Awake loads any saved ammo,
 * button presses fire the current weapon, and damage lowers health. Health reaching zero, or every
 * ammo type running out, calls Dead. Dead resets the saved progress to level 1 with starting ammo
 * and tells the game controller to end the game. The button event is subscribed only while the
 * component is enabled.
 */
using UnityEngine;
public class PlayerController : MonoBehaviour 
{
	public WeaponController weaponControl;

    public Vector3 shakeAmount;
    public float shakeTime;

    public GameObject easyTouchController;

    public EasyJoystick rotateJoystick;

    /// <summary>
    /// Static, so other scripts read and change it without a reference. Awake resets it to 100
    /// whenever a player loads.
    /// </summary>
    public static int healthPoint;

    /// <summary>
    /// One count per ammo type, indexed as in MainConfigs.ammo. WinDialogController adds to it
    /// after a win.
    /// </summary>
    public static int[] ammo = new int[4];

    /// <summary>
    /// The index into ammo that OnButtonPress spends from; Awake sets it to 0.
    /// </summary>
    public static int currentAmmo;

    private bool isDead;

    void OnCollisionEnter(Collision collision) 
    {
        if (collision.gameObject.tag.Equals("Grenade") || collision.gameObject.tag.Equals("Tank"))
        {
            print("Hit");
            // Both tags cost 10 health through the explosion path, which also shakes the player.
            ApplyExplosionDamage(10);
        }
    }

    void Awake()
    {
        healthPoint = 100;

        ammo[0] = 200;
        ammo[1] = 10;
        ammo[2] = 5;
        ammo[3] = 5;
        currentAmmo = 0;

        // Saved ammo replaces the defaults. Otherwise the defaults are copied into MainConfigs so
        // that both arrays match.
        if (ES2.Exists(MainConfigs.ES2KEY_AMMO))
        {
            // The loaded array replaces MainConfigs.ammo and must hold at least four entries.
            MainConfigs.ammo = ES2.LoadArray<int>(MainConfigs.ES2KEY_AMMO);
            ammo[0] = MainConfigs.ammo[0];
            ammo[1] = MainConfigs.ammo[1];
            ammo[2] = MainConfigs.ammo[2];
            ammo[3] = MainConfigs.ammo[3];
        }
        else
        {
            MainConfigs.ammo[0] = ammo[0];
            MainConfigs.ammo[1] = ammo[1];
            MainConfigs.ammo[2] = ammo[2];
            MainConfigs.ammo[3] = ammo[3];
        }
    }

	// Use this for initialization
	void Start () 
    {
        ChangeWeapon(0);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Running out of all four ammo types counts as death, once.
        if (!isDead && ammo[0] == 0 && ammo[1] == 0 && ammo[2] == 0 && ammo[3] == 0)
        {
            Dead();
            GameController.instance.guiControl.gameOver.SetActive(true);
        }
	}

    public void ChangeWeapon(int index)
    {
        // An index past the end wraps to the first weapon; for example, index 4 with four weapons
        // selects weapon 0.
        if (index >= weaponControl.WeaponLists.Length)
        {
            index = 0;
        }

        for (int i = 0; i < weaponControl.WeaponLists.Length; i++)
        {
            if (i == index)
            {
                weaponControl.WeaponLists[i].gameObject.SetActive(true);
            }
            else
            {
                weaponControl.WeaponLists[i].gameObject.SetActive(false);
            }
        }
        weaponControl.CurrentWeapon = index;
    }

    public void SetRotateJoystickValue()
    {
        // The 0 to 100 sensitivity becomes the joystick speed on both axes.
        rotateJoystick.speed = new Vector2(MainConfigs.sensitiveJoystick, MainConfigs.sensitiveJoystick);
    }

    public void ApplyNormalDamage(int hp)
    {
        // The health check makes further damage do nothing once health is 0, so this path calls
        // Dead only once.
        if(healthPoint > 0)
        {
            healthPoint -= hp;
            GameController.instance.guiControl.ApplyPlayerDamagedUI();
            if (healthPoint <= 0)
            {
                // Health is clamped at 0; for example, 5 health taking 10 ends at 0, not at -5.
                healthPoint = 0;
                Dead();
            }
        }
    }

    public void ApplyExplosionDamage(int hp)
    {
        if (healthPoint > 0)
        {
            healthPoint -= hp;
            GameController.instance.guiControl.ApplyPlayerDamagedUI();
            // Only explosion damage shakes the player, by shakeAmount over shakeTime.
            iTween.ShakePosition(this.gameObject, shakeAmount, shakeTime);
            if (healthPoint <= 0)
            {
                healthPoint = 0;
                Dead();
            }
        }
    }

    public void Dead()
    {
        // Level and ammo are reset to their starting values and saved, so a death loses all
        // progress. The touch controls are destroyed and the Animator is enabled before the game
        // controller ends the game.
        isDead = true;
        Destroy(easyTouchController);
        MainConfigs.levelGame = 1;
        MainConfigs.ammo[0] = 200;
        MainConfigs.ammo[1] = 10;
        MainConfigs.ammo[2] = 5;
        MainConfigs.ammo[3] = 5;
        ES2.Save<int>(MainConfigs.levelGame,MainConfigs.ES2KEY_LEVEL);
        ES2.Save<int>(MainConfigs.ammo,MainConfigs.ES2KEY_AMMO);
        GetComponent<Animator>().enabled = true;
        GameController.instance.EndGame();
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable and OnDestroy means a disabled or
        // destroyed player gets no presses; removing a handler that is not attached does nothing.
        EasyButton.On_ButtonPress += OnButtonPress;
    }

    void OnDisable()
    {
        EasyButton.On_ButtonPress -= OnButtonPress;
    }

    void OnDestroy()
    {
        EasyButton.On_ButtonPress -= OnButtonPress;
    }

    void OnButtonPress(string buttonName)
    {
        // Ammo is spent only when the weapon reports a shot. With a count of 0 the && skips Shoot
        // entirely.
        if (ammo[currentAmmo] > 0 && weaponControl.GetCurrentWeapon().Shoot())
        {
            ammo[currentAmmo]--;
        }
    }
}
