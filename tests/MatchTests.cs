/*
 * Drives whole matches through the Play base: each test taps menu objects, moves the virtual
 * sticks or keyboard axes and advances frames or seconds with Do, then checks live scene objects,
 * HUD texts, player state and the log. Enter, WalkTo and FireAt build the common command strings,
 * and Offset turns a floor-plane direction into the x and z of a stick drag. Every test starts
 * from the fresh start the Play constructor makes, so the figures asserted here (150 coins, 5
 * crystals, 30 energy, 50 shield) come from those defaults plus what the test itself spent or
 * gained.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using Image = UnityEngine.UI.Image;

/// <summary>The loader and the matches: level 1 (id 1, waves from SpawnData/level1-1), the tutorial and the lobby.</summary>
public class MatchTests : Play
{
    /// <summary>
    /// Read from the GameController singleton on every access; the lobby test relies on it being
    /// null while only an opponent search is running.
    /// </summary>
    static PlayerBase Me { get { return GameController.instance.me; } }

    static List<BotController> Bots() { return GameController.instance.GetBots(); }

    /// <summary>From the world map into level 1, stopping as its scene is built (before its Starts).</summary>
    void Enter()
    {
        Do("tap Menu GoToScreen 1\ntap level1-1 OnClick\ntap LevelConfirmDialog Play");
        // The scene is checked before each frame and the loop gives up after 50 frames, so a level
        // that never loads ends here and fails at the caller's assertions instead of hanging.
        for (int i = 0; i < 50 && Engine.activeScene != "level1-1"; i++) Engine.Frame();
    }

    /// <summary>
    /// Only x and z are sent because the floor lies in the x-z plane and the sticks are
    /// two-dimensional; InvariantCulture keeps a dot as the decimal separator whatever culture the
    /// process runs under, e.g. d = (0.6, 0, 0.8) gives "0.6 0.8".
    /// </summary>
    static string Offset(Vector3 d) { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", d.x, d.z); }

    /// <summary>Holds the move stick towards a point of the floor until the player stands on it.</summary>
    void WalkTo(float x, float z)
    {
        // The walk is capped at 500 drags; if the point is never reached the loop simply ends and
        // the stick is still released.
        for (int i = 0; i < 500; i++)
        {
            Vector3 d = new Vector3(x, 0, z) - Me.transform.position;
            // Height is dropped so a difference in y between the player and the target point never
            // keeps the 0.1 stopping distance from being met.
            d.y = 0;
            if (d.magnitude < 0.1f) break;
            // The drag always has length 80 whatever the distance: a target 3 to the right and 4
            // ahead gives d = (3, 0, 4), normalized (0.6, 0, 0.8), sent as "48 64".
            Do("drag MoveJoystick " + Offset(d.normalized * 80));
        }
        Do("release MoveJoystick");
    }

    /// <summary>Holds the look stick towards a target for the given frames (while the target lives).</summary>
    void FireAt(Transform target, int frames)
    {
        // The direction is recomputed each drag as the player and target move; the null check uses
        // the same destroyed-equals-null equality the crate and bot test asserts, so firing stops
        // as soon as the target is destroyed.
        for (int i = 0; i < frames && target != null; i++) Do("drag LookJoystick " + Offset((target.position - Me.transform.position).normalized * 60));
        Do("release LookJoystick");
    }

    [Fact]
    public void LoaderFillsItsBarAndLoadsTheLevel()
    {
        Do("tap Menu GoToScreen 1\ntap level1-1 OnClick\ntap LevelConfirmDialog Play");
        // Tapping Play moves straight into the loader scene, so this holds before any frame has
        // been run.
        Assert.Equal("GameLoader", Engine.activeScene);
        Image bar = Host.Find("LoadingBar").GetComponent<Image>();
        List<float> fills = new List<float>();
        // Up to 20 frames are run, sampling the bar after each, and sampling stops as soon as the
        // loader has handed over to the level.
        for (int i = 0; i < 20 && Engine.activeScene == "GameLoader"; i++)
        {
            Engine.Frame();
            fills.Add(bar.fillAmount);
        }
        Assert.Equal("level1-1", Engine.activeScene);
        // The bar must get past half full and must have grown since the first sample, so a bar
        // stuck empty or one that starts at its final value both fail.
        Assert.True(fills.Max() > 0.5f && fills[0] < fills.Max());
        Assert.Equal(1, MatchInfo.instance.levelId);
    }

    [Fact]
    public void MatchStartsWithPlayerCameraAndHud()
    {
        // 1350 coins on top of the default 150 make 1500, shown as 1.5K; 100 experience is player
        // level 1, which the HUD shows as LVL. 2.
        PlayerInfo.Add(PlayerInfo.Param.Coins, 1350);
        PlayerInfo.Add(PlayerInfo.Param.Experience, 100);
        Enter();
        Do("wait 1");
        Assert.NotNull(Me);
        Vector3 camera = Find<FollowCamera>().transform.position;
        // The follow camera must sit 11 above and 10 behind the player, within 0.1.
        Assert.True(Vector3.Distance(camera, Me.transform.position + new Vector3(0, 11, -10)) < 0.1f);
        Assert.Equal("1.5K", Text("Coins"));
        Assert.Equal("5", Text("Crystals"));
        Assert.Equal("LVL. 2", Text("PlayerLevel"));
        Assert.Empty(errors);
    }

    [Fact]
    public void ChainsawCutsTheBotInFrontOnly()
    {
        Enter();
        // One second of full right input must leave the player at x close to 5.
        Do("axis 1 0\nwait 1\naxis 0 0");
        Assert.InRange(Me.transform.position.x, 4.9f, 5.1f);
        // Two more seconds let the first wave in; the wave test shows two bots appearing between
        // 1.9 s and 2.1 s.
        Do("wait 2");
        List<BotController> bots = Bots();
        Assert.Equal(2, bots.Count);
        // One bot is put 1.2 ahead of the player along +z and one 1.2 behind, and the look drag "0
        // 60" faces +z, so only the first lies in the cut.
        bots[0].transform.position = Me.transform.position + new Vector3(0, 0, 1.2f);
        bots[1].transform.position = Me.transform.position + new Vector3(0, 0, -1.2f);
        Do("drag LookJoystick 0 60\nrelease LookJoystick");
        // The bot in front drops from 20 to 10 health while the one behind keeps 20; the Ammo
        // label stays hidden because the chainsaw has no ammo count.
        Assert.Equal(10, bots[0].health);
        Assert.Equal(20, bots[1].health);
        Assert.False(Active("Ammo"));
    }

    [Fact]
    public void ShotgunFiresThreePelletsUntilItsAmmoRunsOut()
    {
        Enter();
        Do("wait 0.1");
        // Walking onto (-2, 6) picks up the shotgun lying there in level 1.
        WalkTo(-2, 6);
        Assert.Equal(Weapons.Type.Shotgun, Me.weapon);
        Assert.Equal("20/20", Text("Ammo"));
        Assert.Same(Weapons.Get(Weapons.Type.Shotgun).sprite, Host.Find("WeaponIcon").GetComponent<Image>().sprite);
        WalkTo(-2, 3);
        Do("drag LookJoystick 0 60");
        // One press fires three pellets but spends a single round of 20.
        Assert.Equal(3, Object.FindObjectsOfType<BulletController>().Length);
        Assert.Equal("19/20", Text("Ammo"));
        // The look stick is still held, so the remaining 19 rounds are fired during these 10 s;
        // once empty the player falls back to the chainsaw, the ammo label hides and the icon
        // switches back.
        Do("wait 10");
        Assert.Equal(Weapons.Type.Chainsaw, Me.weapon);
        Assert.False(Active("Ammo"));
        Assert.Same(Weapons.Get(Weapons.Type.Chainsaw).sprite, Host.Find("WeaponIcon").GetComponent<Image>().sprite);
    }

    [Fact]
    public void ImpulseGunChargesAndFiresOnRelease()
    {
        Enter();
        Do("wait 0.1");
        // (6, 6) holds the impulse gun.
        WalkTo(6, 6);
        Assert.Equal(Weapons.Type.ImpulseGun, Me.weapon);
        // Half a second of holding only charges: no ImpulseController exists yet and the weapon
        // model is shown; the shot and its one round are spent on release, which also hides the
        // model.
        Do("drag LookJoystick 0 60\nwait 0.5");
        Assert.Empty(Object.FindObjectsOfType<ImpulseController>());
        Assert.True(Me.playerModel.weapon.activeSelf);
        Do("release LookJoystick");
        Assert.Single(Object.FindObjectsOfType<ImpulseController>());
        Assert.False(Me.playerModel.weapon.activeSelf);
        Assert.Equal("19/20", Text("Ammo"));
    }

    [Fact]
    public void BulletsBreakACrateAndKillABot()
    {
        Enter();
        new GameObject("Bullets").AddComponent<BulletManager>();
        Do("wait 0.1");
        // Walking to (-6, 6) picks up the machine gun there (see the pick-up test) and leaves the
        // player next to Crate0.
        WalkTo(-6, 6);
        GameObject crate = Host.Find("Crate0");
        FireAt(crate.transform, 30);
        Assert.True(crate.GetComponent<DestructableItem>().health <= 0);
        // The broken crate must hold 27 children; two seconds later the crate is no longer active
        // and no bullet is left in the scene.
        Assert.Equal(27, crate.transform.childCount);
        Do("wait 2");
        Assert.False(Active("Crate0"));
        Assert.Empty(Object.FindObjectsOfType<BulletController>());

        BotController bot = Bots()[0];
        // Up to 100 drags of fire must destroy the bot, which then compares equal to null, and
        // count at least one kill.
        FireAt(bot.transform, 100);
        Assert.True(bot == null);
        Assert.True(Me.kills > 0);
    }

    [Fact]
    public void PickUpsAreTakenByWalkingIntoThem()
    {
        Enter();
        Do("wait 0.1");
        // (-8, 0) holds a coin pick-up worth 10: the default 150 becomes 160, and the HUD shows
        // the same value.
        WalkTo(-8, 0);
        Do("wait 0.5");
        Assert.Equal(160, Get(PlayerInfo.Param.Coins));
        Assert.Equal("160", Text("Coins"));
        // A 20-point hit takes the 50 shield down to 30; the shield pack at (8, 0) restores 10,
        // giving 40, and the pack then leaves the scene.
        Me.Hit(20, false, false, true);
        WalkTo(8, 0);
        Assert.Equal(40, Me.shield);
        Assert.False(Active("ShieldPack"));
        WalkTo(-6, 6);
        // The machine gun picked up at (-6, 6) comes with 20 rounds.
        Assert.Equal(Weapons.Type.MachineGun, Me.weapon);
        Assert.Equal(20, Me.weaponAmmo);
        Do("wait 10");
        // Ten seconds after being taken the shield pack is back in the scene.
        Assert.True(Active("ShieldPack"));
    }

    [Fact]
    public void WavesSpawnOnTimeAndTheirEndWinsTheLevel()
    {
        Enter();
        // The look stick stays held through the whole level so the player keeps firing; no bot
        // exists at 1.9 s and two exist by 2.1 s.
        Do("drag LookJoystick 0 60\nwait 1.9");
        Assert.Empty(Bots());
        Do("wait 0.2");
        Assert.Equal(2, Bots().Count);
        Do("wait 25");
        Assert.Equal("VICTORY", Text("Title"));
        Assert.Contains(log, l => l.StartsWith("[analytics] level_victory Level=1 "));
        // Winning level 1 completes it and opens level 2, so after the popup's first button
        // returns to the map, tapping level1-2 opens its confirm dialog.
        Assert.Equal(Levels.LevelState.Completed, Levels.GetLevel(1).GetState());
        Assert.Equal(Levels.LevelState.Opened, Levels.GetLevel(2).GetState());
        Do("tap Popup ButtonClick 1\nwait 0.1\ntap level1-2 OnClick");
        Assert.True(Active("LevelConfirmDialog"));
    }

    [Fact]
    public void BotsTakeShieldThenHealthAndDefeatLeadsToTheMenu()
    {
        Enter();
        Do("wait 0.1");
        // Frames run until the shield first drops from its starting 50, capped at 1000; a single
        // bot hit costs 5 shield and no health, and the shield bar shows 45 / 50 = 0.9.
        for (int i = 0; i < 1000 && Me.shield == 50; i++) Engine.Frame();
        Assert.Equal(45, Me.shield);
        Assert.Equal(100, Me.health);
        Assert.True(Active("Damage"));
        Assert.Equal(0.9f, Host.Find("ShieldBar").GetComponent<Image>().fillAmount, 3);
        // Health only starts falling once the shield has reached 0.
        for (int i = 0; i < 1000 && Me.health == 100; i++) Engine.Frame();
        Assert.Equal(0, Me.shield);
        // Thirty more seconds end in defeat; the popup's first button goes back to the menu, on
        // the world map.
        Do("wait 30");
        Assert.Equal("DEFEAT", Text("Title"));
        Assert.Contains(log, l => l.StartsWith("[analytics] level_defeat Level=1 "));
        Do("tap Popup ButtonClick 1\nwait 0.1");
        Assert.Equal("Menu", Engine.activeScene);
        Assert.True(Active("WorldScreen"));
    }

    [Fact]
    public void PauseStopsTimeKeepsSlidersRestartsAndLeaves()
    {
        Enter();
        // Pausing sets timeScale to 0, so Time.time recorded here must not move during the
        // following second.
        Do("wait 0.5\ntap FightUI ShowPause");
        float time = Time.time;
        Do("wait 1\nslide SoundSlider 0.3\nslide MusicSlider 0.6");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(time, Time.time);
        // Slider values go straight to the sound manager and are shown again when the pause dialog
        // reopens.
        Assert.Equal(0.3f, Dordevel.SoundManager.GetSoundLevel());
        Assert.Equal(0.6f, Dordevel.SoundManager.GetMusicLevel());
        Do("tap PauseDialog HideInstance");
        Assert.Equal(1, Time.timeScale);

        // Entering spent 10 of 30 energy, so removing 15 leaves 5, below the 10 a restart costs:
        // the restart is refused, the level stays loaded and time stays stopped. Adding 10 makes
        // 15, and the accepted restart spends 10, leaving 5.
        PlayerInfo.Add(PlayerInfo.Param.Energy, -15);
        Do("tap FightUI ShowPause");
        Assert.Equal(0.3f, Host.Find("SoundSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Do("tap PauseDialog Restart\nwait 1");
        Assert.Equal("NOT ENOUGH ENERGY", Text("Title"));
        Assert.Equal("level1-1", Engine.activeScene);
        Assert.Equal(0, Time.timeScale);
        PlayerInfo.Add(PlayerInfo.Param.Energy, 10);
        Do("tap PauseDialog Restart");
        Assert.Equal("GameLoader", Engine.activeScene);
        Assert.Equal(5, Get(PlayerInfo.Param.Energy));

        // Leaving for the menu must set timeScale back to 1 although the pause had set it to 0.
        Do("wait 1\ntap FightUI ShowPause\ntap PauseDialog GoMenu");
        Assert.Equal("Menu", Engine.activeScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TutorialRunsFromTriggerToVictoryAndTheLabHint()
    {
        // On a first session Start goes into the tutorial; 2.5 s of forward input reach the
        // trigger, which disappears and hands over the machine gun and 10 coins (150 to 160).
        Do("tap StartScreen StartButton\nwait 1\naxis 0 1\nwait 2.5\naxis 0 0");
        Assert.False(Active("TutorialTrigger"));
        Assert.Equal(Weapons.Type.MachineGun, Me.weapon);
        Assert.Equal(160, Get(PlayerInfo.Param.Coins));
        Assert.False(Active("Enemy"));
        // The enemy only appears after six more seconds; four seconds of fire kill it and win the
        // tutorial.
        Do("wait 6");
        Assert.True(Active("Enemy"));
        Do("drag LookJoystick 0 60\nwait 4\nrelease LookJoystick");
        Assert.Equal("VICTORY", Text("Title"));
        Assert.Contains(log, l => l.StartsWith("[analytics] tutorial_finished "));
        // The victory popup's first button leads to the menu's lab screen with its hint.
        Do("tap Popup ButtonClick 1\nwait 1");
        Assert.True(Active("LabScreen"));
        Assert.Equal("Upgrade your weapons in the lab.", Text("TutorialLabel"));
        Assert.Empty(errors);
    }

    [Fact]
    public void LobbySearchCountsUntilLeftForTheMenu()
    {
        // Screen 4 holds the lobby; starting a match leaves Photon offline mode and shows the
        // opponent search.
        Do("tap Menu GoToScreen 4\ntap LobbyScreen StartMatch\nwait 1");
        Assert.False(PhotonNetwork.offlineMode);
        Assert.True(Active("FindingOpponentPopup"));
        Do("wait 3");
        // After the further 3 s wait the counter reads 3, a room is open and no player has been
        // spawned.
        Assert.Equal("3", Text("Counter"));
        Assert.Null(Me);
        Assert.NotNull(PhotonNetwork.room);
        // Going to the menu from the pause dialog leaves the room.
        Do("tap FightUI ShowPause\ntap PauseDialog GoMenu\nwait 0.1");
        Assert.Null(PhotonNetwork.room);
        Assert.Equal("Menu", Engine.activeScene);
        Assert.True(Active("WorldScreen"));
    }

    [Fact]
    public void UnknownSpawnIdSpawnsNothing()
    {
        Enter();
        // Enter stops before Starts run, so the spawner starts with id 7, which has no wave data;
        // 4 s is past the 2 s first wave of level 1, yet no bot exists.
        Find<EnemySpawner>().spawnId = 7;
        Do("wait 4");
        Assert.Empty(Bots());
    }

    [Fact]
    public void HiddenPickUpAndOwnerlessBulletDoNothing()
    {
        Enter();
        Do("wait 0.1");
        // A 30-point hit takes the shield from 50 to 20 and the first visit to the pack restores
        // 10; stepping off to (6, 0) and back finds the pack hidden, so the shield stays 30.
        Me.Hit(30, false, false, true);
        WalkTo(8, 0);
        WalkTo(6, 0);
        WalkTo(8, 0);
        Assert.Equal(30, Me.shield);

        Do("wait 1");
        BotController bot = Bots()[0];
        // A bullet with no owner is fired at the bot from 3 units behind it along +z; it must pass
        // through (ending more than 1 beyond the bot), leave the bot at 20 health and credit no
        // kill.
        BulletManager.GetInstance().Shot(bot.transform.position - new Vector3(0, 0, 3), Vector3.forward, null, 5);
        Do("wait 0.1");
        BulletController bullet = Object.FindObjectsOfType<BulletController>().Single();
        Assert.True(bullet.transform.position.z > bot.transform.position.z + 1);
        Assert.Equal(20, bot.health);
        Assert.Equal(0, Me.kills);
        Assert.Empty(errors);
    }
}
