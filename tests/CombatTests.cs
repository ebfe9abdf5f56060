/*
 * Scene-level combat tests that load the main game scene through Play, remove the enemies that
 * would interfere (usually the aircraft), advance time with Host.Run or Host.Step and assert on
 * sounds, health, ammo, spawned clones and UI. Static game state such as
 * PlayerController.healthPoint, PlayerController.ammo and AudioSource.lastPlayed is read directly,
 * so each test starts with a fresh Play.Load that resets it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void EnemyTank_DrivesInAndFires()
    {
        // The aircraft is removed first, so after 14 seconds the last sound played can only come
        // from the tank's cannon.
        Play.Load(1);
        Play.Kill("Aircraft");
        Host.Run(14f);
        Assert.Equal("cannon", AudioSource.lastPlayed.name);
    }

    [Fact]
    public void Soldier_ShootsOnceARound()
    {
        Play.Load(1);
        Play.Kill("Aircraft");
        // 2.6 seconds is long enough for a soldier to have been spawned, so FindWithTag finds one.
        Host.Run(2.6f);
        GameObject soldier = GameObject.FindWithTag("Soldier");
        soldier.transform.position = new Vector3(0f, 0f, 5f);
        Host.Run(0.1f);
        // The soldier is moved to 5 units from the origin; one hit leaves the player at 99 of 100.
        Assert.Equal(99, PlayerController.healthPoint);
        Host.Run(0.5f);
        // After another half second the health is still 99, so no second shot has landed in that
        // time.
        Assert.Equal(99, PlayerController.healthPoint);
        soldier.transform.position = new Vector3(0f, 25f, 5f);
        Host.Step();
        // After one step at height 25 the soldier's own DamageManager is expected to read 9.
        Assert.Equal(9, soldier.GetComponent<DamageManager>().HP);
    }

    [Fact]
    public void SoldierDeaths_AnimateAndGo()
    {
        Play.Load(1);
        Play.Kill("Aircraft");
        Host.Run(2.6f);
        Play.Kill("Soldier", "Truck");
        // Soldiers and trucks are killed together so both death animations start in the same step.
        Host.Step();
        Animation wreck = Play.Get<Animation>("TruckWreck(Clone)");
        Assert.StartsWith("soldierDie", Play.Get<Animation>("SoldierBody(Clone)").playing);
        Assert.Equal("soldierFalling", wreck.playing);
        Host.Run(1f);
        // The wreck has moved from falling to landing after 1 second, hides within 1.3 seconds,
        // and the soldier body stays until 2.1 seconds.
        Assert.Equal("soldierLanding", wreck.playing);
        Host.Run(0.3f);
        Assert.False(Play.Shown("TruckWreck(Clone)"));
        Assert.True(Play.Shown("SoldierBody(Clone)"));
        Host.Run(0.8f);
        Assert.False(Play.Shown("SoldierBody(Clone)"));
    }

    [Fact]
    public void Aircraft_AimsFiresCounts()
    {
        Play.Load(1);
        GameObject aircraft = GameObject.FindWithTag("Aircraft");
        UISlider enemyBar = Play.Get<UISlider>("EnemyBar");
        Host.Run(1.2f);
        Assert.Equal(1, SpawnAirCraft.countAir);
        // One aircraft on the field reads 0.6 on the enemy bar, and killing it brings the bar down
        // to 0.3.
        Assert.Equal(0.6f, enemyBar.value, 3);
        // A dot product above 0.9 means the aircraft faces the player within about 26 degrees.
        Assert.True(Play.Aim(aircraft, GameObject.FindWithTag("Player")) > 0.9f);
        // The grenade records the aircraft that fired it as its Owner.
        Assert.Same(aircraft, GameObject.Find("Grenade(Clone)").GetComponent<Missile>().Owner);
        Play.Kill("Aircraft");
        Host.Run(0.1f);
        Assert.Equal(0.3f, enemyBar.value, 3);
    }

    [Fact]
    public void Player_SavedAmmoAndFire()
    {
        Play.Load(1, 1, new[] { 50, 3, 2, 1 });
        Assert.Equal(new[] { 50, 3, 2, 1 }, PlayerController.ammo);
        // A 0.02 second hold fires one round from slot 0, taking the saved 50 down to 49.
        Play.Hold("Fire", 0.02f);
        Assert.Equal(49, PlayerController.ammo[0]);
        Assert.True(Play.Shown("PlayerShell(Clone)"));
    }

    [Fact]
    public void EmptySlotAndFireRate()
    {
        Play.Load(1, 1, new[] { 0, 10, 5, 5 });
        Play.Hold("Fire", 0.02f);
        // Slot 0 holds no ammo, so holding Fire spawns no shell.
        Assert.False(Play.Shown("PlayerShell(Clone)"));
        Play.Click("1");
        Play.Hold("Fire", 0.02f);
        Play.Hold("Fire", 0.02f);
        Assert.Equal(9, PlayerController.ammo[1]);
        // Two holds in a row fire only once (10 becomes 9, one shell), so the second hold falls
        // inside the fire-rate wait.
        Assert.Equal(1, Play.Count("PlayerShell1(Clone)"));
    }

    [Fact]
    public void NoAmmoEndsGame()
    {
        Play.Load(1, 1, new[] { 1, 0, 0, 0 });
        // The single round in slot 0 is spent and every slot is then empty, which opens the
        // game-over dialog.
        Play.Hold("Fire", 0.02f);
        Host.Step();
        Assert.True(Play.Shown("GameOverDialog"));
        Host.PressKey(KeyCode.Escape);
        Host.Run(0.04f);
        // Escape closes the dialog within 0.04 seconds.
        Assert.False(Play.Shown("GameOverDialog"));
    }

    [Fact]
    public void DeathResetsSave()
    {
        Play.Load(1, 6, new[] { 1, 2, 3, 4 });
        Play.Player.ApplyNormalDamage(100);
        // Dying at level 6 resets the save to level 1 and to the default ammo of 200, 10, 5 and 5.
        Assert.Equal(1, ES2.Load<int>("es2Level"));
        Assert.Equal(new[] { 200, 10, 5, 5 }, ES2.LoadArray<int>("es2ammo"));
        Assert.True(Play.Shown("Blood"));
        Assert.True(Play.Get<Animator>("Player").enabled);
    }

    [Theory]
    [InlineData(40, "green")]
    [InlineData(60, "yellow")]
    [InlineData(80, "red")]
    public void HpBarColours(int damage, string colour)
    {
        Play.Load(1);
        UISprite bar = Play.Get<UISprite>("HPForeground");
        // The bar is set to white first, so the assertion can only pass if the damage itself set
        // the colour.
        bar.color = Color.white;
        // From 100 health, 40 damage leaves 60 (green), 60 leaves 40 (yellow) and 80 leaves 20
        // (red).
        Play.Player.ApplyNormalDamage(damage);
        Assert.Equal(colour, bar.color.ToString());
    }

    [Fact]
    public void OutOfRangeWeapon()
    {
        Play.Load(1);
        WeaponController weapons = Play.Player.weaponControl;
        Play.Player.ChangeWeapon(2);
        Play.Player.ChangeWeapon(7);
        // After 2 is chosen, an index of 7 (past the four weapons) leaves weapon 0 current and
        // only the first weapon active.
        Assert.Equal(0, weapons.CurrentWeapon);
        Assert.Equal(new[] { true, false, false, false }, weapons.WeaponLists.Select(w => w.gameObject.activeSelf));
    }

    [Fact]
    public void Explosions_EffectsAndCleanUp()
    {
        Play.Load(1);
        Play.Kill("Tank");
        Host.Step();
        Assert.Equal("explosion", AudioSource.lastPlayed.name);
        // A tank wreck plays the explosion sound, leaves two fires and pushes its hull forward
        // along z.
        Assert.Equal(2, Play.Count("Fire(Clone)"));
        Assert.True(Play.Get<Rigidbody>("Hull").velocity.z > 0f);
        Play.Kill("Aircraft");
        Host.Run(1.1f);
        Assert.False(Play.Shown("TankWreck(Clone)"));
        // The aircraft wreck sets its rotor spinning and adds a third fire; the tank wreck is gone
        // by 1.1 seconds and the aircraft wreck by 1.7 seconds.
        Assert.NotEqual(0f, Play.Get<Rigidbody>("Rotor").velocity.x);
        Assert.Equal(3, Play.Count("Fire(Clone)"));
        Host.Run(0.6f);
        Assert.False(Play.Shown("AircraftWreck(Clone)"));
    }
}
