using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Shortcuts of the match that several tests share.</summary>
static class Match
{
    /// <summary>Lights that many generators, as finished repairs do.</summary>
    public static void Light(int count)
    {
        foreach (Generator g in Object.FindObjectsOfType<Generator>().Take(count))
            g.Progress = g.FullProgress;
    }

    public static Survivor Other => User.All.OfType<Survivor>().First(s => s != User.Mine);

    /// <summary>Presses the perk's button.</summary>
    public static void Use(Perk perk) => Resources.FindObjectsOfTypeAll<PerkButton>().First(b => b.Perk == perk).GetComponent<Button>().onClick.Invoke();

    /// <summary>Moves the local player along x for 30 frames and gives the distance.</summary>
    public static float Walk(bool run)
    {
        float x = User.Mine.transform.position.x;
        Input.SetButton("Fire3", run);
        Input.SetAxis("Horizontal", 1f);
        Host.Frames(30);
        Input.SetAxis("Horizontal", 0f);
        Input.SetButton("Fire3", false);
        return User.Mine.transform.position.x - x;
    }
}

public class MatchTests
{
    [Fact]
    public void RepairingAGeneratorLightsItAndLowersTheCount()
    {
        User me = Host.Game();
        Generator generator = Object.FindObjectsOfType<Generator>().First();
        Program.WalkTo(me, generator.transform.position);
        Host.Act();
        Assert.True(me.Activator.IsActivating);
        Host.Seconds(30);
        Assert.InRange(generator.Progress, 30f, 59f);
        Assert.True(CoinSystem.Prize.SS > 0);
        Assert.False(generator.light.enabled);
        Host.Seconds(40);
        Assert.True(generator.light.enabled);
        Assert.Equal(1, RoleController.NeedGeneratorCount);
        Assert.False(me.Activator.IsActivating);
    }

    /// <summary>Lever pulled to full opens the exit; walking out pays, frees, wins and loads the results.</summary>
    [Fact]
    public void PullingTheLeverAndLeavingWins()
    {
        Survivor me = (Survivor)Host.Game();
        Match.Light(2);
        Program.WalkTo(me, Object.FindObjectOfType<DoorLever>().transform.position);
        Host.Act();
        Host.Seconds(10.5f);
        float ss = CoinSystem.Prize.SS;
        Program.WalkTo(me, Object.FindObjectOfType<ExitDoor>().transform.position);
        Assert.Equal(SurvivorState.Free, me.State);
        Assert.Equal((ss + 25, 10f), (CoinSystem.Prize.SS, CoinSystem.Prize.SE));
        Assert.True(RoleController.Win);
        Host.Frames(1);
        Assert.Equal("Final", SceneManager.GetActiveScene().name);
    }

    /// <summary>The action swings the saw; a hit wounds, a second within 1 s is locked, the hunter is slowed, later hits go on.</summary>
    [Fact]
    public void TheHuntersHitHurtsAndSlowsHim()
    {
        Maniac me = (Maniac)Host.Game(0, true, 2);
        Survivor s = Match.Other;
        s.transform.position = new Vector3(4f, 0f, 0f);
        Host.Act();
        Assert.True(me.OnAttack);
        Assert.Equal("Saw", me.GetComponent<AudioSource>().Played.First().name);
        me.Damage();
        me.Damage();
        Assert.Equal(SurvivorState.Wounded, s.State);
        Host.Frames(18);
        float z = me.transform.position.z;
        Input.SetAxis("Vertical", 1f);
        Host.Frames(9);
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(0.18f, me.transform.position.z - z, 3);
        Host.Frames(40);
        Assert.False(me.OnAttack);
        me.Damage();
        Assert.Equal(SurvivorState.Сreepy, s.State);
    }

    /// <summary>A break takes 10 from the nearest generator with a bonus, is locked for 0.4 s, and stops at 0.</summary>
    [Fact]
    public void BreakingAGeneratorTakesItsProgress()
    {
        Maniac me = (Maniac)Host.Game(0, true, 2);
        Generator g = Object.FindObjectsOfType<Generator>().First();
        g.Progress = 25f;
        float ss = CoinSystem.Prize.SS;
        me.GeneratorBreak();
        me.GeneratorBreak();
        Assert.Equal(15f, g.Progress);
        Assert.Equal(ss + 5, CoinSystem.Prize.SS, 3);
        Host.Seconds(0.5f);
        g.Progress = 7f;
        me.GeneratorBreak();
        Assert.Equal(0f, g.Progress);
    }

    /// <summary>The downed survivor in front is hung, the bar drains over 120 s, death counts a kill, Help frees the gallows.</summary>
    [Fact]
    public void HangingKillsWhenTheBarEmpties()
    {
        Maniac me = (Maniac)Host.Game(0, true, 3);
        Survivor s = (Survivor)User.GetUser(2);
        Gallows gallows = Object.FindObjectOfType<Gallows>();
        s.transform.position = new Vector3(3f, 0f, 2f);
        s.DoubleDamage();
        me.HangUp();
        Assert.Equal(SurvivorState.Helpless, s.State);
        Assert.False(gallows.IsFree);
        Host.Seconds(60);
        Assert.Equal(50f, s.HangUpProgress, 0);
        Host.Seconds(61);
        Assert.Equal(SurvivorState.Dead, s.State);
        Assert.Contains(2, Maniac.Kills);
        gallows.Help();
        Assert.True(gallows.IsFree);
    }

    /// <summary>A survivor heals a wounded one in 10 s, then heals himself.</summary>
    [Fact]
    public void SurvivorsHealOthersAndThemselves()
    {
        Survivor me = (Survivor)Host.Game(0, false, 3);
        Survivor other = (Survivor)User.GetUser(3);
        other.Damage();
        me.transform.position = other.transform.position + new Vector3(0.6f, 0f, 0f);
        Host.Frames(1);
        Host.Act();
        Host.Seconds(9.5f);
        Assert.Equal(SurvivorState.Wounded, other.State);
        Host.Seconds(1);
        Assert.Equal(SurvivorState.Healthy, other.State);
        me.Damage();
        Host.Act();
        Host.Seconds(10.5f);
        Assert.Equal(SurvivorState.Healthy, me.State);
    }

    /// <summary>The HUD shows states, the hang bar, the generators needed, and a hanged survivor who leaves as dead.</summary>
    [Fact]
    public void TheHudFollowsTheMatch()
    {
        Host.Game(0, false, 3);
        Survivor other = (Survivor)User.GetUser(3);
        Text generators = Object.FindObjectsOfType<Text>().Single(t => t.name == "Generators");
        Assert.Equal("Healthy", Scenes.StateIcons[1].sprite.name);
        Assert.Equal("2", generators.text);
        other.DoubleDamage();
        other.photonView.RPC("HangUp", PhotonTargets.All, other.ID);
        Assert.Equal("Helpless", Scenes.StateIcons[1].sprite.name);
        Assert.True(Scenes.HangBars[1].transform.parent.gameObject.activeSelf);
        Host.Seconds(30);
        Assert.Equal(0.75f, Scenes.HangBars[1].fillAmount, 2);
        Match.Light(1);
        Assert.Equal("1", generators.text);
        PhotonNetwork.PlayerLeaves(3);
        Assert.Equal("Dead", Scenes.StateIcons[1].sprite.name);
        Assert.False(Scenes.HangBars[1].transform.parent.gameObject.activeSelf);
    }

    /// <summary>Running leaves footprints, walking none, and they vanish after ShadowTime.</summary>
    [Fact]
    public void RunningLeavesFootprintsThatVanish()
    {
        Host.Game();
        Input.SetButton("Fire3", true);
        Input.SetAxis("Horizontal", 1f);
        Host.Seconds(1);
        int prints = Object.FindObjectsOfType<Footprint>().Length;
        Assert.True(prints > 1);
        Input.SetButton("Fire3", false);
        Host.Seconds(1);
        Assert.Equal(prints, Object.FindObjectsOfType<Footprint>().Length);
        Input.SetAxis("Horizontal", 0f);
        Host.Seconds(4.2f);
        Assert.Empty(Object.FindObjectsOfType<Footprint>());
    }

    /// <summary>A grenade bursts after 2 s and flashes white only the player looking at it, then fades; a new flash soon after stays its full time.</summary>
    [Fact]
    public void AGrenadeInSightBlinds()
    {
        User me = Host.Game(0, false, 2);
        Image flash = Window.GetWindow<FlashWindow>().GetComponent<Image>();
        Scenes.ThrowGrenade(me.transform.position - Vector3.forward, -Vector3.forward);
        Host.Seconds(2.5f);
        Assert.False(flash.gameObject.activeSelf);
        Grenade grenade = Scenes.ThrowGrenade(me.transform.position + Vector3.forward, Vector3.forward);
        Host.Seconds(1.5f);
        Assert.False(flash.gameObject.activeSelf);
        Host.Seconds(1);
        Assert.True(grenade.Boom.activeSelf);
        Assert.True(flash.gameObject.activeSelf);
        Assert.Equal(1f, flash.color.a);
        Host.Seconds(0.7f);
        Scenes.ThrowGrenade(me.transform.position + Vector3.forward, Vector3.forward);
        Host.Seconds(1.8f);
        Assert.False(flash.gameObject.activeSelf);
        Assert.Equal(0f, flash.color.a);
        Host.Seconds(1.8f);
        Assert.True(flash.gameObject.activeSelf);
        Assert.Equal(1f, flash.color.a);
    }

    /// <summary>Walk 2 m/s, run 4, slowed by the factor; the hunter cannot run.</summary>
    [Fact]
    public void PlayersWalkRunAndAreSlowed()
    {
        Host.Game();
        Assert.Equal(2f, Match.Walk(false), 3);
        Assert.Equal(4f, Match.Walk(true), 3);
        MoveController.Mine.Slow(0.5f, 2f);
        Assert.Equal(1f, Match.Walk(false), 3);
        Host.Game(0, true);
        Assert.Equal(2f, Match.Walk(true), 3);
    }

    /// <summary>The action button shows the icon of what is in reach and hides while nothing is.</summary>
    [Fact]
    public void TheActionButtonShowsWhatCanBeDone()
    {
        User me = Host.Game();
        ActivateButton button = ActivateButton.Instance;
        Assert.False(button.gameObject.activeSelf);
        Generator g = Object.FindObjectsOfType<Generator>().First();
        Program.WalkTo(me, g.transform.position);
        Assert.True(button.gameObject.activeSelf);
        Assert.Same(g.GetComponent<GeneratorRepairObject>().Icon, button.sprite);
        Host.Act();
        Host.Frames(1);
        Assert.False(button.gameObject.activeSelf);
    }
}
