/*
 * Builds each scene in code when Host.Load calls the builder registered for it. Small helpers
 * create named objects under a parent, place them, and add components, colliders and rigidbodies.
 * Templates such as shells, units and wrecks go through Host.MakePrefab, which takes them out of
 * the scene so they serve only as sources for copies. Each controller's fields are wired straight
 * to the objects made here, and buttons, toggles and sliders get their handlers added to onClick
 * or onChange lists.
 */
using System;
using UnityEngine;

/// <summary>
/// The three scenes in build order, built in code as their scene files would hold them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The indices are the build order: Program loads 0 first, and Host.Load finds a scene
        // either by index or by name.
        Host.AddScene(0, "Menu", BuildMenu);
        Host.AddScene(1, "MainGame", BuildMainGame);
        Host.AddScene(2, "LoadingScene", BuildLoading);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Sets the position relative to the parent, or to the world for a root, and returns the object
    /// so the call can chain after Make.
    /// </summary>
    static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static void Button(string name, Transform parent, Action onClick)
    {
        Add<UIButton>(name, parent).onClick.Add(onClick);
    }

    /// <summary>
    /// Builds the dialog's main panel (shown) and its quit confirmation panel (hidden); a name of
    /// Win gives WinPanel and WinConfirmQuitPanel. Quit goes on the main panel, and Yes and No go
    /// on the confirmation panel.
    /// </summary>
    static GameObject QuitPanels(GameObject dialog, string name, Action quit, Action yes, Action no, out GameObject confirm)
    {
        GameObject main = Make(name + "Panel", dialog.transform);
        confirm = Make(name + "ConfirmQuitPanel", dialog.transform, false);
        Button("Quit", main.transform, quit);
        Button("Yes", confirm.transform, yes);
        Button("No", confirm.transform, no);
        return main;
    }

    static GameObject Body(GameObject go, float radius, bool gravity = true)
    {
        go.AddComponent<Collider>().radius = radius;
        go.AddComponent<Rigidbody>().useGravity = gravity;
        return go;
    }

    static GameObject Part(string name, Transform parent)
    {
        GameObject part = Make(name, parent);
        part.AddComponent<Rigidbody>();
        return part;
    }

    /// <summary>
    /// Builds a root shell template with a 1-unit collider, no gravity and a Missile of the given
    /// damage. WeaponLauncher.Shoot uses both the Missile and the rigidbody of each copy, and
    /// without gravity the shell flies straight.
    /// </summary>
    static GameObject Shell(string name, int damage, string tag = null)
    {
        GameObject shell = Body(Make(name, null, true, tag), 1f, false);
        shell.AddComponent<Missile>().Damage = damage;
        return Host.MakePrefab(shell);
    }

    /// <summary>
    /// Gives owner one launcher child per name, in the given order, so index 0 is the first name
    /// and SwitchWeapon cycles in that order. All launchers share shell and fireRate; fireRate is
    /// the least number of seconds between two shots of one launcher.
    /// </summary>
    static WeaponController Weapons(GameObject owner, GameObject shell, float fireRate, params string[] launchers)
    {
        WeaponController weapons = owner.AddComponent<WeaponController>();
        weapons.WeaponLists = new WeaponLauncher[launchers.Length];
        for (int i = 0; i < launchers.Length; i++)
        {
            // Each launcher sits 1 up and 2 ahead of its parent. Shoot sets the launcher's root
            // object as the shell's owner, so the shell ignores hits on the whole tree that fired
            // it.
            WeaponLauncher launcher = Make(launchers[i], owner.transform).At(0, 1, 2).AddComponent<WeaponLauncher>();
            launcher.MissilePrefab = shell;
            launcher.FireRate = fireRate;
            weapons.WeaponLists[i] = launcher;
        }
        return weapons;
    }

    static void BuildMenu()
    {
        Add<AdmobScript>("AdmobMenu");
        MenuController menu = Add<MenuController>("MenuController");
        menu.Dialog = Make("Dialog", menu.transform, false);
        menu.playGamePanel = Make("PlayGamePanel", menu.transform);
        menu.settingPanel = Make("SettingPanel", menu.transform, false);
        menu.continueLabel = Add<UILabel>("ContinueLabel", menu.playGamePanel.transform);
        menu.restart = Add<UILabel>("RestartLabel", menu.playGamePanel.transform);
        Button("Play", menu.playGamePanel.transform, menu.Play);
        Button("Restart", menu.playGamePanel.transform, menu.Restart);
        Button("Setting", menu.playGamePanel.transform, menu.Setting);
        Button("Back", menu.settingPanel.transform, menu.Back);
        menu.soundCheckbox = Add<UIToggle>("SoundToggle", menu.settingPanel.transform);
        menu.soundCheckbox.onChange.Add(menu.SoundOnValueChange);
        menu.sensitiveSlider = Add<UISlider>("SensitiveSlider", menu.settingPanel.transform);
        menu.sensitiveSlider.onChange.Add(menu.SensitiveOnValueChange);

        // The menu player has no PlayerController, so status prints no player line in this scene.
        GameObject player = Make("Player", null, true, "Player");
        player.AddComponent<TankMover>();
        player.AddComponent<GunHanddle>();
        Weapons(Make("Gun", player.transform), Shell("MenuPlayerShell", 10), 0.3f, "Cannon", "Rocket");

        // The menu tank has no tag, so status lists no units here.
        GameObject tank = Body(Make("MenuTank").At(10, 0, 20), 1.5f);
        TankMenuController tankMenu = tank.AddComponent<TankMenuController>();
        tankMenu.rotateSpeed = 2f;
        tankMenu.weaponControl = Weapons(tank, Shell("MenuShell", 10), 1f, "Cannon");
    }

    static void BuildLoading()
    {
        LoadingSceneController loading = Add<LoadingSceneController>("LoadingSceneController");
        loading.loadingBar = Add<UISlider>("LoadingBar", loading.transform);
    }

    static void BuildMainGame()
    {
        var crash = new AudioClip("crash");
        var cannon = new AudioClip("cannon");
        var explosion = new AudioClip("explosion");
        GameObject fire = Host.MakePrefab(Make("Fire"));
        // This grenade, tagged Grenade, is the shell of both the enemy tank and the aircraft.
        GameObject grenade = Shell("Grenade", 10, "Grenade");

        GameObject wreck = Make("TankWreck");
        ExplosionEffect tankBlast = wreck.AddComponent<ExplosionEffect>();
        // The turret and hull pieces are children of the wreck, so MakePrefab takes them out of
        // the scene along with it.
        tankBlast.explosionObjs = new[] { Part("Turret", wreck.transform), Part("Hull", wreck.transform) };
        tankBlast.exp = fire;
        tankBlast.Sounds = new[] { explosion };
        Host.MakePrefab(wreck);

        GameObject tank = Body(Make("Tank", null, true, "Tank"), 2.5f);
        Make("TankTurret", tank.transform, true, "Tank");
        TankController tankControl = tank.AddComponent<TankController>();
        tankControl.MoveSpeed = 300f;
        tankControl.RotateSpeed = 3f;
        tankControl.radius = 18f;
        tankControl.maxDistance = 22f;
        tankControl.fireRate = 1f;
        tankControl.Sounds = new[] { crash, cannon };
        tankControl.shootEffect = Make("ShootEffect", tank.transform);
        tankControl.weaponControl = Weapons(tank, grenade, 1f, "Cannon");
        DamageManager tankDamage = tank.AddComponent<DamageManager>();
        // At 30 HP, three PlayerShell hits of 10 bring it to 0. Two Rocket hits of 20 bring it to
        // -10. At 0 or below, a copy of the wreck takes its place.
        tankDamage.HP = 30;
        tankDamage.DeadReplacement = wreck;
        Host.MakePrefab(tank);

        GameController game = Add<GameController>("GameController");
        game.tankPrefab = new[] { tank };
        // Places eight points on a circle of radius 35, 45 degrees apart, with x from the sine and
        // z from the cosine. TankSpawn0 is at (0, 0, 35) and TankSpawn2 at (35, 0, 0).
        game.spawnPos = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            double angle = i * Math.PI / 4;
            game.spawnPos[i] = Make("TankSpawn" + i).At((float)(35 * Math.Sin(angle)), 0, (float)(35 * Math.Cos(angle))).transform;
        }
        game.tankCountBase = 1;
        game.tankIncPerLv = 1;
        game.numTurn = 1;

        GameObject body = Make("SoldierBody");
        body.AddComponent<Animation>();
        body.AddComponent<Dead>();
        Host.MakePrefab(body);
        GameObject soldier = Body(Make("Soldier", null, true, "Soldier"), 1.5f);
        soldier.AddComponent<Animation>();
        SoldierAI ai = soldier.AddComponent<SoldierAI>();
        ai.moveSpeed = 150f;
        ai.rotationSpeed = 2f;
        ai.radiusMoveAround = 10f;
        ai.shootEffect = Make("MuzzleFlash", soldier.transform, false);
        // The soldier keeps DamageManager's default of 10 HP, so one PlayerShell hit kills it and
        // leaves a SoldierBody copy in its place.
        soldier.AddComponent<DamageManager>().DeadReplacement = body;
        Host.MakePrefab(soldier);

        // The truck wreck is a root piece with its own rigidbody, not a parent of parts like the
        // other wrecks.
        GameObject truckWreck = Part("TruckWreck", null);
        truckWreck.AddComponent<Animation>();
        truckWreck.AddComponent<ExplosionDead>();
        Host.MakePrefab(truckWreck);
        GameObject truck = Body(Make("Truck", null, true, "Truck"), 2f);
        truck.AddComponent<TruckArmController>().soldierPrefab = soldier;
        DamageManager truckDamage = truck.AddComponent<DamageManager>();
        truckDamage.HP = 30;
        truckDamage.DeadReplacement = truckWreck;
        Host.MakePrefab(truck);

        SpawnSoldier soldiers = Add<SpawnSoldier>("SoldierController");
        soldiers.SoldierTurnNumber = 1;
        soldiers.truckPrefab = truck;
        soldiers.SoldierPrefab = soldier.transform;
        // Places fourteen points on a circle of radius 60, 180/7 (about 25.7) degrees apart and
        // shifted by half a step: SoldierSpawn0 is at about 12.9 degrees and SoldierSpawn13 at
        // about 347.1.
        soldiers.spawnPos = new Transform[14];
        for (int i = 0; i < 14; i++)
        {
            double angle = (i + 0.5) * Math.PI / 7;
            soldiers.spawnPos[i] = Make("SoldierSpawn" + i, soldiers.transform).At((float)(60 * Math.Sin(angle)), 0, (float)(60 * Math.Cos(angle))).transform;
        }

        GameObject airWreck = Make("AircraftWreck");
        ExplosionEffectGuns airBlast = airWreck.AddComponent<ExplosionEffectGuns>();
        airBlast.explosionObjs = new[] { Part("Rotor", airWreck.transform) };
        airBlast.exp = fire;
        airBlast.Force = new Vector3(1, 0, 1);
        airBlast.Sounds = new[] { explosion };
        Host.MakePrefab(airWreck);
        // Unlike the other units, the aircraft gets a collider but no rigidbody.
        GameObject aircraft = Make("Aircraft", null, true, "Aircraft");
        aircraft.AddComponent<Collider>().radius = 2.5f;
        aircraft.AddComponent<AILook>().TargetTag = new[] { "Player" };
        // A FireRate of 6 lets its single Gun launcher fire at most once every 6 seconds.
        Weapons(aircraft, grenade, 6f, "Gun");
        DamageManager airDamage = aircraft.AddComponent<DamageManager>();
        airDamage.HP = 20;
        airDamage.DeadReplacement = airWreck;
        Host.MakePrefab(aircraft);

        SpawnAirCraft air = Add<SpawnAirCraft>("AircraftController");
        air.AirCraftTurnNumber = 1;
        air.BaseAirCraftrNumber = 1;
        air.AirCraftPrefab = aircraft;
        // This gives one wave of one aircraft. Because spawning uses i % spawnPos.Length, that
        // aircraft always starts at AirSpawn0, (-15, 2, 20); AirSpawn1 is reached only by a wave
        // of two or more.
        air.spawnPos = new[] { Make("AirSpawn0", air.transform).At(-15, 2, 20).transform, Make("AirSpawn1", air.transform).At(15, 2, 20).transform };

        GameObject player = Body(Make("Player", null, true, "Player"), 1.5f);
        player.AddComponent<Animator>().enabled = false;
        PlayerController playerControl = player.AddComponent<PlayerController>();
        playerControl.weaponControl = Weapons(player, Shell("PlayerShell", 10), 0.3f, "Cannon", "Rocket", "Missile", "Bomb");
        // Launchers 1 to 3 get their own shells, PlayerShell1 to PlayerShell3, with damage 20, 30
        // and 40 and one second between shots. Launcher 0 keeps the 10-damage shell and its 0.3 s
        // rate.
        for (int i = 1; i < 4; i++)
        {
            playerControl.weaponControl.WeaponLists[i].MissilePrefab = Shell("PlayerShell" + i, 10 + 10 * i);
            playerControl.weaponControl.WeaponLists[i].FireRate = 1f;
        }
        playerControl.shakeAmount = new Vector3(0.3f, 0.3f, 0.3f);
        playerControl.shakeTime = 0.3f;

        GuiController gui = Add<GuiController>("GUI");
        Transform ui = gui.transform;
        gui.Admob = Add<AdmobScript>("AdmobMainGame").gameObject;
        gui.supportLabel = Add<UILabel>("SupportLabel", ui).gameObject;
        gui.level = Add<UILabel>("LevelLabel", ui);
        gui.hitPointLabel = Add<UILabel>("HPLabel", ui);
        gui.hpBar = Add<UISlider>("HPBar", ui);
        gui.hpForeground = Add<UISprite>("HPForeground", gui.hpBar.transform);
        gui.hpForeground.color = Color.green;
        gui.hpEnemyBar = Add<UISlider>("EnemyBar", ui);
        gui.hpEnemyForeground = Add<UISprite>("EnemyForeground", gui.hpEnemyBar.transform);
        gui.ammoLabel = Add<UILabel>("AmmoLabel", ui);
        gui.ammoGui = new GameObject[4];
        // Creates four ammo icons, with only AmmoIcon0 shown at first, and four buttons named 0 to
        // 3 that share one handler taking no argument. While that handler runs, UIButton.current
        // is the button that was pressed.
        for (int i = 0; i < 4; i++)
        {
            gui.ammoGui[i] = Make("AmmoIcon" + i, ui, i == 0);
            Button(i.ToString(), ui, gui.OnWeaponOnClick);
        }
        Button("Pause", ui, gui.PauseOnClick);
        gui.bloodTime = 0.5f;
        gui.bloodTexture = Make("Blood", ui, false);
        gui.Dialog = Make("Dialog", ui, false);

        gui.easyTouch = Make("EasyTouch", ui);
        playerControl.easyTouchController = gui.easyTouch;
        // Its name matches the Fire button that Program's fire command holds down.
        Add<EasyButton>("FireButton", gui.easyTouch.transform).buttonName = "Fire";
        playerControl.rotateJoystick = Add<EasyJoystick>("RotateJoystick", gui.easyTouch.transform);
        playerControl.rotateJoystick.XAxisTransform = player.transform;

        // The dialog is filled while still shown and hidden only at the end, which hides all its
        // panels with it. The win and game over dialogs below follow the same order.
        PauseDialogController pause = Add<PauseDialogController>("PauseDialog", ui);
        gui.pauseDialogPrefab = pause.gameObject;
        pause.easyTouch = gui.easyTouch;
        pause.pausePanel = Make("PausePanel", pause.transform);
        pause.settingPanel = Make("PauseSettingPanel", pause.transform, false);
        pause.confirmPanel = Make("ConfirmRestartPanel", pause.transform, false);
        pause.confirmQuitPanel = Make("ConfirmQuitPanel", pause.transform, false);
        Button("Resume", pause.pausePanel.transform, pause.Resume);
        Button("Setting", pause.pausePanel.transform, pause.SettingOnClick);
        Button("Restart", pause.pausePanel.transform, pause.RestartOnClick);
        Button("Quit", pause.pausePanel.transform, pause.QuitOnClick);
        Button("Back", pause.settingPanel.transform, pause.BackOnClick);
        pause.soundCheckbox = Add<UIToggle>("SoundToggle", pause.settingPanel.transform);
        pause.soundCheckbox.onChange.Add(pause.SoundOnValueChange);
        pause.sensitiveSlider = Add<UISlider>("SensitiveSlider", pause.settingPanel.transform);
        pause.sensitiveSlider.onChange.Add(pause.SensitiveOnValueChange);
        Button("Yes", pause.confirmPanel.transform, pause.YesOnClick);
        Button("No", pause.confirmPanel.transform, pause.NoOnClick);
        Button("YesQuit", pause.confirmQuitPanel.transform, pause.YesOnClickQuitButton);
        // This No shares its name and handler with the No of the restart confirmation, so a click
        // by name reaches whichever of the two is found first among the shown objects.
        Button("No", pause.confirmQuitPanel.transform, pause.NoOnClick);
        pause.gameObject.SetActive(false);

        WinDialogController win = Add<WinDialogController>("WinDialog", ui);
        gui.winDialog = win.gameObject;
        win.easyTouch = gui.easyTouch;
        // Creates WinPanel and the hidden WinConfirmQuitPanel; the confirmation panel is stored
        // through the out argument.
        win.mainPanel = QuitPanels(win.gameObject, "Win", win.QuitOnClick, win.YesOnClickQuitButton, win.NoOnClick, out win.confirmQuitPanel);
        Button("Next", win.mainPanel.transform, win.NextLevelOnClick);
        win.gameObject.SetActive(false);

        GameOverDialogController over = Add<GameOverDialogController>("GameOverDialog", ui);
        gui.gameOver = over.gameObject;
        over.mainPanel = QuitPanels(over.gameObject, "GameOver", over.QuitOnClick, over.YesOnClickQuitButton, over.NoOnClick, out over.confirmQuitPanel);
        Button("Restart", over.mainPanel.transform, over.RestartOnClick);
        over.gameObject.SetActive(false);

        WeatherController weather = Add<WeatherController>("WeatherController");
        weather.directLight = Make("DirectionalLight", weather.transform);
        weather.flashLight = Make("FlashLight", weather.transform);
        weather.sunSky = Make("SunSky", weather.transform);
        weather.moonSky = Make("MoonSky", weather.transform);

        GameObject camera = Make("Main Camera").At(0, 10, -15);
        CameraFollower follower = camera.AddComponent<CameraFollower>();
        follower.Target = player;
        follower.Offset = new Vector3(0, 10, -15);
        camera.AddComponent<CameraCaptureSceen>();
    }
}
