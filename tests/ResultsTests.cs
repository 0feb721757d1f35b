using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ResultsTests
{
    /// <summary>The results screen leaves the room, shows the model, credits and saves the prize, counts it up over 2 s, Menu goes to "Main" with the loading window hidden.</summary>
    [Fact]
    public void ResultsScreenPaysThePrizeAndReturnsToTheMenu()
    {
        Host.Reset();
        Host.Load("Main");
        PhotonNetwork.EnterRoom(2);
        Scenes.UserInfo.Person = Scenes.Survivors[1];
        CoinSystem.AddPrize(25.5f, 10f);
        Host.Load("Final");
        Assert.False(PhotonNetwork.inRoom);
        Assert.Equal("Mira Model(Clone)", Object.FindObjectOfType<WinningsWindow>().PlayerPosition.GetChild(0).name);
        Assert.Equal(26, CoinSystem.SS);
        Assert.Equal(10, PlayerPrefs.GetInt("bank_se"));
        Host.Seconds(0.9f);
        Assert.InRange(int.Parse(Scenes.PrizeSS.text), 1, 25);
        Host.Seconds(1.2f);
        Assert.Equal("26", Scenes.PrizeSS.text);
        Scenes.MenuButton.onClick.Invoke();
        Host.Frames(1);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotNull(Scenes.Menu);
        Assert.False(Resources.FindObjectsOfTypeAll<Window>().Single(w => w.name == "Loading Window").gameObject.activeSelf);
    }

    /// <summary>The round ends by itself: the hunter's once no survivor is in play, lost when one escaped; a survivor's when he dies on the hook.</summary>
    [Fact]
    public void TheRoundEndsWhenNoSurvivorIsInPlay()
    {
        string old = Translator.Language;
        Translator.Language = "en";
        try
        {
            Host.Game(0, true, 3);
            ((Survivor)User.GetUser(3)).State = SurvivorState.Free;
            Host.Frames(1);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            ((Survivor)User.GetUser(2)).State = SurvivorState.Dead;
            Host.Frames(1);
            Assert.Equal("Defeat!", Scenes.WinTitle.text);
            Survivor me = (Survivor)Host.Game(0, false, 2);
            me.DoubleDamage();
            me.photonView.RPC("HangUp", PhotonTargets.All, me.ID);
            me.HangUpProgress = 0f;
            Host.Frames(1);
            Assert.Equal("You are dead!", Scenes.WinTitle.text);
        }
        finally
        {
            Translator.Language = old;
        }
    }

    /// <summary>The results title by role and win.</summary>
    [Fact]
    public void TitleFollowsRoleAndWin()
    {
        string old = Translator.Language;
        Translator.Language = "en";
        try
        {
            Assert.Equal("Victory!", Title(true, true));
            Assert.Equal("Defeat!", Title(true, false));
            Assert.Equal("You escaped!", Title(false, true));
            Assert.Equal("You are dead!", Title(false, false));
        }
        finally
        {
            Translator.Language = old;
        }
    }

    static string Title(bool maniac, bool win)
    {
        Host.Reset();
        Scenes.UserInfo.Person = (maniac ? Scenes.Maniacs : Scenes.Survivors)[0];
        Scenes.UserInfo.ManiacMod = maniac;
        RoleController.Win = win;
        Host.Load("Final");
        return Scenes.WinTitle.text;
    }

    /// <summary>The bank comes from saved prefs once; later inits keep it.</summary>
    [Fact]
    public void BankIsLoadedOnceFromSavedPrefs()
    {
        Host.Reset();
        PlayerPrefs.SetInt("bank_ss", 30);
        PlayerPrefs.SetInt("bank_se", 4);
        typeof(CoinSystem).GetField("inited", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Host.Load("Main");
        Scenes.Menu.SurvivalButton.onClick.Invoke();
        Assert.Equal("30", Scenes.BankSS.text);
        PlayerPrefs.SetInt("bank_ss", 99);
        Host.Load("Main");
        Scenes.Menu.SurvivalButton.onClick.Invoke();
        Assert.Equal("30", Scenes.BankSS.text);
        Assert.Equal(4, CoinSystem.SE);
    }

    /// <summary>Bonuses scale by the ratio, plain prizes do not; receiving rounds up and resets prize and ratio; Save stores the bank.</summary>
    [Fact]
    public void PrizeIsReceivedRoundedUpAndSaved()
    {
        Host.Reset();
        CoinSystem.Bank = new Coin(5, 1);
        CoinSystem.BonusRatio = 1.5f;
        CoinSystem.AddPrizeBonus(10f, 2f);
        CoinSystem.AddPrize(0.2f, 0.5f);
        Assert.Equal(15.2f, CoinSystem.Prize.SS, 3);
        Assert.Equal(3.5f, CoinSystem.Prize.SE, 3);
        CoinSystem.ReceivePrize();
        Assert.Equal(21, CoinSystem.SS);
        Assert.Equal(5, CoinSystem.SE);
        Assert.Equal(0f, CoinSystem.Prize.SS);
        Assert.Equal(1f, CoinSystem.BonusRatio);
        Assert.False(PlayerPrefs.HasKey("bank_ss"));
        CoinSystem.Save();
        Assert.Equal(21, PlayerPrefs.GetInt("bank_ss"));
        Assert.Equal(5, PlayerPrefs.GetInt("bank_se"));
    }
}
