/*
 * Checks the game's rule tables and helpers directly rather than through screens: level unlocking,
 * experience boundaries of player levels, weapon upgrade prices, PlayerInfo defaults and sums, and
 * the Counter component's stepping toward a new number. Each test reads the fresh-start state the
 * Play base sets up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests : Play
{
    static Levels.LevelState State(int id) { return Levels.GetLevel(id).GetState(); }

    [Fact]
    public void ALevelOpensWhenTheOneBeforeIsCompleted()
    {
        Assert.Equal(Levels.LevelState.Opened, State(1));
        Assert.Equal(Levels.LevelState.Locked, State(2));
        Assert.Equal(1, Levels.GetLastOpened());
        Levels.SetCompleted(1);
        Assert.Equal(Levels.LevelState.Completed, State(1));
        Assert.Equal(Levels.LevelState.Opened, State(2));
        Assert.Equal(Levels.LevelState.Locked, State(3));
        Assert.Equal(2, Levels.GetLastOpened());
        // Completing 3 while 2 is still open opens 4 and leaves 5 locked, and GetLastOpened then
        // gives 4, the highest opened level.
        Levels.SetCompleted(3);
        Assert.Equal(Levels.LevelState.Locked, State(5));
        Assert.Equal(4, Levels.GetLastOpened());
    }

    [Fact]
    public void PlayerLevelsChangeAtTheirExperienceBoundaries()
    {
        // Boundaries sit at 100 and 300 experience; 1500 and anything above stay at level 5, whose
        // next-level experience is still above 1500.
        Assert.Equal(0, PlayerLevels.GetLevel(99).level);
        Assert.Equal(100, PlayerLevels.GetNextLevel(99).exp);
        Assert.Equal(1, PlayerLevels.GetLevel(100).level);
        Assert.Equal(300, PlayerLevels.GetNextLevel(100).exp);
        Assert.Equal(1, PlayerLevels.GetLevel(299).level);
        Assert.Equal(2, PlayerLevels.GetLevel(300).level);
        Assert.Equal(5, PlayerLevels.GetLevel(1500).level);
        Assert.True(PlayerLevels.GetNextLevel(1500).exp > 1500);
        Assert.Equal(5, PlayerLevels.GetLevel(99999).level);
    }

    [Fact]
    public void WeaponPricesTheirCurrencyAndTheTopLevel()
    {
        // The chainsaw has no upgrade entry.
        Assert.Null(PlayerInfo.GetWeaponLevel(Weapons.Type.Chainsaw));
        WeaponLevel.WeaponLevelInfo gun = PlayerInfo.GetWeaponLevel(Weapons.Type.MachineGun);
        Assert.Equal(0, gun.level);
        Assert.Equal(100, gun.GetNextPrice());
        PlayerInfo.SetWeaponLevel(Weapons.Type.MachineGun, 2);
        // At level 2 the next price is negative, the case the lab pays in crystals; at level 3 the
        // price is 0 and CanUpgrade is false, and setting 9 is stored as 3.
        Assert.True(PlayerInfo.GetWeaponLevel(Weapons.Type.MachineGun).GetNextPrice() < 0);
        PlayerInfo.SetWeaponLevel(Weapons.Type.MachineGun, 3);
        gun = PlayerInfo.GetWeaponLevel(Weapons.Type.MachineGun);
        Assert.False(gun.CanUpgrade());
        Assert.Equal(0, gun.GetNextPrice());
        PlayerInfo.SetWeaponLevel(Weapons.Type.MachineGun, 9);
        Assert.Equal(3, PlayerInfo.GetWeaponLevel(Weapons.Type.MachineGun).level);
    }

    [Fact]
    public void DefaultsAreGivenOnceAndAddsSum()
    {
        Assert.Equal(new float[] { 150, 5, 30, 0 }, new[] { Get(PlayerInfo.Param.Coins), Get(PlayerInfo.Param.Crystals),
            Get(PlayerInfo.Param.Energy), Get(PlayerInfo.Param.Experience) });
        PlayerInfo.Add(PlayerInfo.Param.Coins, -40);
        PlayerInfo.Add(PlayerInfo.Param.Coins, 15);
        // SetDefaults leaves saved values alone: coins stay at 150 - 40 + 15 = 125 and energy at
        // its default 30.
        PlayerInfo.SetDefaults();
        Assert.Equal(125, Get(PlayerInfo.Param.Coins));
        Assert.Equal(30, Get(PlayerInfo.Param.Energy));
    }

    [Fact]
    public void CounterReachesItsNumberOverFrames()
    {
        GameObject go = new GameObject("Number");
        Text text = go.AddComponent<Text>();
        Counter counter = go.AddComponent<Counter>();
        counter.SetFormatter(n => n + "$");
        counter.ForceSetNumber(5);
        Assert.Equal("5$", text.text);
        // One frame after a new target shows an intermediate value (5 to 105 shows 15, 105 to 100
        // shows 104), and 0.2 s later the text shows the target exactly.
        counter.number = 105;
        Engine.Frame();
        Assert.Equal("15$", text.text);
        Do("wait 0.2");
        Assert.Equal("105$", text.text);
        counter.number = 100;
        Engine.Frame();
        Assert.Equal("104$", text.text);
        Do("wait 0.2");
        Assert.Equal("100$", text.text);
    }
}
