using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PerkTests
{
    /// <summary>Non-null perks get buttons in order, the spare hides; a button shows readiness and cooldown, pressing activates, perks tick.</summary>
    [Fact]
    public void PerkButtonsShowAndActivateThePersonsPerks()
    {
        Host.Game();
        PerkButton[] buttons = Resources.FindObjectsOfTypeAll<PerkButton>().OrderBy(b => b.name).ToArray();
        Assert.Equal(Scenes.Survivors[0].perks.ActivePerks.Take(3), buttons.Take(3).Select(b => b.Perk));
        Assert.False(buttons[3].gameObject.activeSelf);
        Perk sprint = buttons[0].Perk;
        Image icon = buttons[0].GetComponent<Image>(), cooldown = buttons[0].transform.GetChild(0).GetComponent<Image>();
        Assert.Same(sprint.SpriteAvailable, icon.sprite);
        Assert.Equal(0f, cooldown.fillAmount);
        buttons[0].GetComponent<Button>().onClick.Invoke();
        Host.Frames(1);
        Assert.True(sprint.IsActivate);
        Assert.Same(sprint.SpriteNotAvailable, icon.sprite);
        Assert.Equal(1f, cooldown.fillAmount);
        Host.Seconds(13.2f);
        Assert.False(sprint.IsActivate);
        Assert.Equal(0.5f, cooldown.fillAmount, 1);
    }

    /// <summary>Once no generator is needed the run speed is 2.5 times for 2 s, once only.</summary>
    [Fact]
    public void Adrenaline()
    {
        Host.Game();
        Match.Light(2);
        Host.Frames(1);
        Assert.Equal(10f, MoveController.Mine.runSpeed);
        Host.Seconds(2.1f);
        Assert.Equal(4f, MoveController.Mine.runSpeed);
        Assert.False(Host.Perk<AdrenalinePerk>().CanPassive);
    }

    /// <summary>Run speed 1.5 times for 3 s.</summary>
    [Fact]
    public void SprintBurst()
    {
        Host.Game();
        SprintBurstPerk perk = Host.Perk<SprintBurstPerk>();
        Match.Use(perk);
        Assert.Equal(6f, MoveController.Mine.runSpeed);
        Host.Seconds(3.1f);
        Assert.Equal(4f, MoveController.Mine.runSpeed);
    }

    /// <summary>Footprints of the player last DeductTime less, set through the master in a room.</summary>
    [Fact]
    public void Lightweight()
    {
        User me = Host.Game(1, false, 2);
        Assert.Equal(3f, me.GetComponent<FootprintController>().ShadowTime);
    }

    /// <summary>Every generator's Normal and Good skill-check bonuses grow by 5 %, Fail's stays.</summary>
    [Fact]
    public void Leader()
    {
        Host.Game(1);
        foreach (GeneratorRepairObject repair in Object.FindObjectsOfType<GeneratorRepairObject>())
            Assert.Equal(new[] { -5f, 2.1f, 4.2f }, repair.Bonuses);
    }

    /// <summary>The passive starts when the player is the last survivor left and speeds every repair and the lever up by half.</summary>
    [Fact]
    public void LastManStanding()
    {
        Host.Game(0, false, 3);
        LastManStandingPerk perk = Host.Perk<LastManStandingPerk>();
        Host.Frames(1);
        Assert.False(perk.IsPassive);
        PhotonNetwork.PlayerLeaves(3);
        Host.Frames(1);
        Assert.True(perk.IsPassive);
        float[] rates = Object.FindObjectsOfType<GeneratorRepairObject>().Select(r => r.ProgressRate).Append(Object.FindObjectOfType<DoorLeverObject>().ProgressRate).ToArray();
        Assert.Equal(new[] { 1.5f, 1.5f, 1.5f, 1.5f }, rates);
    }

    /// <summary>Once no generator is needed the prize bonuses count 1.5 times.</summary>
    [Fact]
    public void NoOneLeftBehind()
    {
        Host.Game(1);
        Assert.Equal(1f, CoinSystem.BonusRatio);
        Match.Light(2);
        Host.Frames(1);
        Assert.Equal(1.5f, CoinSystem.BonusRatio);
    }

    /// <summary>A hanged survivor gets no check until the perk gives one wider skill check; passing it frees him wounded, the thresholds come back and the chance is spent.</summary>
    [Fact]
    public void OneMoreChance()
    {
        Survivor me = (Survivor)Host.Game(1, false, 2);
        me.DoubleDamage();
        me.photonView.RPC("HangUp", PhotonTargets.All, me.ID);
        Assert.Equal(SurvivorState.Helpless, me.State);
        Host.Act();
        Assert.False(Window.GetWindow<SkillCheckWindow>().gameObject.activeSelf);
        Match.Use(Host.Perk<OneMoreChancePerk>());
        Assert.Equal(0.2f, SkillCheckWindow.NormalThreshold);
        Host.Seconds(2.5f);
        Assert.Equal(SurvivorState.Wounded, me.State);
        Assert.True(Object.FindObjectOfType<Gallows>().IsFree);
        Assert.Equal(0.15f, SkillCheckWindow.NormalThreshold);
        Assert.False(OneMoreChanceObject.OneMoreChance);
    }

    /// <summary>A downed survivor within 10 m shows through walls, beyond it not.</summary>
    [Fact]
    public void Hunter()
    {
        Host.Game(0, true, 2);
        Survivor s = Match.Other;
        XRayObject xray = s.GetComponent<XRayObject>();
        s.DoubleDamage();
        Host.Frames(2);
        Assert.True(xray.IsActivate);
        s.transform.position = new Vector3(30f, 0f, 0f);
        Host.Frames(1);
        Assert.False(xray.IsActivate);
    }

    /// <summary>A survivor healing within 10 m shows through walls until the heal ends.</summary>
    [Fact]
    public void ISeeYou()
    {
        Host.Game(0, true, 2);
        Survivor s = Match.Other;
        s.Damage();
        s.Activator.StartActivate();
        Host.Frames(2);
        Assert.True(s.Activator.IsActivating);
        Assert.True(s.GetComponent<XRayObject>().IsActivate);
        Host.Seconds(10.5f);
        Assert.Equal(SurvivorState.Healthy, s.State);
        Assert.False(s.GetComponent<XRayObject>().IsActivate);
    }

    /// <summary>Once no generator is needed the perk swings at once and the hit goes straight to Сreepy.</summary>
    [Fact]
    public void NoEscape()
    {
        Maniac me = (Maniac)Host.Game(0, true, 2);
        Survivor s = Match.Other;
        s.transform.position = new Vector3(4f, 0f, 0f);
        NoEscapePerk perk = Host.Perk<NoEscapePerk>();
        Host.Frames(1);
        Assert.False(perk.CanActivate);
        Match.Light(2);
        Match.Use(perk);
        Assert.True(me.OnAttack);
        me.Damage();
        Assert.Equal(SurvivorState.Сreepy, s.State);
    }

    /// <summary>Survivors within 10 m of the hunter get the fog 10 shorter, and it comes back when they leave.</summary>
    [Fact]
    public void SuffocatingFog()
    {
        Host.Game(0, true, 2);
        Host.Frames(1);
        Assert.Equal(290f, RenderSettings.fogEndDistance);
        Match.Other.transform.position = new Vector3(30f, 0f, 0f);
        Host.Frames(1);
        Assert.Equal(300f, RenderSettings.fogEndDistance);
    }
}
