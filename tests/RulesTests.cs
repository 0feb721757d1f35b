using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>Cooldowns start full and run after the effect; charge -1 is unlimited, 0 none.</summary>
    [Fact]
    public void PerkChargesAndCooldowns()
    {
        Host.Game();
        SprintBurstPerk sprint = Host.Perk<SprintBurstPerk>();
        Assert.True(sprint.CanActivate);
        Assert.Equal(1f, sprint.ActiveCooldownPercent);
        sprint.Activate();
        Host.Seconds(13.1f);
        sprint.Activate();
        Assert.False(sprint.IsActivate);
        Host.Seconds(10.2f);
        sprint.Activate();
        Assert.True(sprint.IsActivate);
        Assert.False(sprint.IsPassive || sprint.CanPassive);
    }

    /// <summary>Negative times are endless: the active effect stays, the passive one ends only when its condition fails.</summary>
    [Fact]
    public void EndlessPerkEffects()
    {
        Maniac me = (Maniac)Host.Game(0, true, 2);
        Survivor s = Match.Other;
        s.transform.position = new Vector3(3f, 0f, 2f);
        HunterPerk hunter = Host.Perk<HunterPerk>();
        NoEscapePerk noEscape = Host.Perk<NoEscapePerk>();
        s.DoubleDamage();
        Host.Seconds(5);
        Assert.True(hunter.IsPassive);
        me.HangUp();
        Host.Frames(1);
        Assert.False(hunter.IsPassive);
        Match.Light(2);
        noEscape.Activate();
        Host.Seconds(5);
        Assert.True(noEscape.IsActivate);
    }

    /// <summary>Shows a skill check on a generator, clicks when the graded place reaches offset + at (null: never), and gives the progress it added.</summary>
    private static float Check(Generator g, float? at)
    {
        SkillCheckWindow w = Window.GetWindow<SkillCheckWindow>();
        w.SkillChecker = g.GetComponent<GeneratorRepairObject>();
        w.Show();
        float offset = 1 - Scenes.SkillArea.rotation.eulerAngles.z / 360, before = g.Progress;
        for (int k = 0; w.gameObject.activeSelf; k++)
        {
            Input.SetMouseButton(0, at.HasValue && (k - 1) / 60f >= offset + at.Value);
            Engine.RunFrame(Program.Frame);
        }
        Input.SetMouseButton(0, false);
        return g.Progress - before;
    }

    /// <summary>A click in the first 0.05 past the zone start is Good, up to 0.15 Normal, else Fail, as is a time-out; Fail shows the generator for 2 s.</summary>
    [Fact]
    public void SkillChecksAreGraded()
    {
        Host.Game(0, false, 2);
        UnityEngine.Random.InitState(1);
        Generator g = Object.FindObjectOfType<Generator>();
        g.Progress = 30f;
        Assert.Equal(4f, Check(g, 0.01f), 3);
        Assert.Equal(2f, Check(g, 0.08f), 3);
        Assert.Equal(-5f, Check(g, 0.17f), 3);
        Assert.Equal(-5f, Check(g, null), 3);
        Assert.Equal(-5f, Check(g, -1f), 3);
        Assert.True(g.GetComponent<XRayObject>().IsActivate);
        Host.Seconds(2.1f);
        Assert.False(g.GetComponent<XRayObject>().IsActivate);
    }

    /// <summary>Setting progress pays 10 SS per full bar of the player's own gain only; full lights the generator once.</summary>
    [Fact]
    public void GeneratorProgressPaysForGains()
    {
        Host.Game();
        Generator g = Object.FindObjectOfType<Generator>();
        float Paid(float progress)
        {
            float ss = CoinSystem.Prize.SS;
            g.Progress = progress;
            return CoinSystem.Prize.SS - ss;
        }
        Assert.Equal(5f, Paid(30f), 3);
        Assert.Equal(0f, Paid(20f));
        Assert.Equal(20f, g.Progress);
        Assert.Equal(1f, Paid(26f), 3);
        Assert.False(g.light.enabled);
        Paid(60f);
        Paid(60f);
        Assert.True(g.light.enabled);
        Assert.Equal(1, RoleController.NeedGeneratorCount);
    }

    /// <summary>The 2nd hanging caps the bar at half, the 3rd at a quarter; a lower bar is kept.</summary>
    [Fact]
    public void LaterHangingsAreShorter()
    {
        Host.Game(0, false, 3);
        Gallows gallows = Object.FindObjectOfType<Gallows>();
        Survivor a = (Survivor)User.GetUser(1), b = (Survivor)User.GetUser(3);
        float Hang(Survivor s, float bar)
        {
            s.HangUpProgress = bar;
            gallows.HangUp(s);
            gallows.Help();
            return s.HangUpProgress;
        }
        Assert.Equal(100f, Hang(a, 100f), 0);
        Assert.Equal(50f, Hang(a, 100f), 0);
        Assert.Equal(25f, Hang(a, 100f), 0);
        Hang(b, 100f);
        Assert.Equal(40f, Hang(b, 40f), 0);
        Assert.Equal(20f, Hang(b, 20f), 0);
    }

    /// <summary>1 to 4 kills pay their reward once, at destruction or disconnection; 0 or more than 4 pay nothing.</summary>
    [Fact]
    public void TheHunterIsPaidByKills()
    {
        int[] kills = { 0, 1, 4, 5 };
        (float, float)[] pay = { (0f, 0f), (10f, 0f), (25f, 15f), (0f, 0f) };
        for (int i = 0; i < kills.Length; i++)
        {
            Host.Game(0, true);
            Maniac.Kills.AddRange(Enumerable.Range(2, kills[i]));
            Object.Destroy(User.Mine.gameObject);
            Host.Frames(1);
            Assert.Equal(pay[i], (CoinSystem.Prize.SS, CoinSystem.Prize.SE));
        }
        Host.Game(0, true, 2);
        Match.Other.State = SurvivorState.Dead;
        PhotonNetwork.Disconnect();
        Object.Destroy(User.Mine.gameObject);
        Host.Frames(1);
        Assert.Equal((10f, 0f), (CoinSystem.Prize.SS, CoinSystem.Prize.SE));
    }
}
