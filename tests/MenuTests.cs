/*
 * Drives the menu scenes by invoking buttons' onClick events and checks the windows, texts and
 * saved values they change: the main menu's roles, camera and exit, the person window's browsing
 * and Play, the rewarded-video bonus and translated texts. Each test builds Main through Menu,
 * which resets the host first. Static state the tests change, the bonus cooldown and
 * Translator.Language, is put back in finally blocks so later tests start unlocked and in the old
 * language.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static MainWindow Menu()
    {
        Host.Reset();
        Host.Load("Main");
        return Scenes.Menu;
    }

    /// <summary>
    /// First throws when no object has that name, so a missing element fails the test at the
    /// lookup.
    /// </summary>
    static T Named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

    /// <summary>
    /// Serves as a visibility check: it relies on the search returning only active objects, so a
    /// hidden one counts as absent.
    /// </summary>
    static bool Shown(string name) => Object.FindObjectsOfType<GameObject>().Any(g => g.name == name);

    /// <summary>Roles open the person window, the camera glides to position 2 on each opening, Exit quits.</summary>
    [Fact]
    public void MainMenuSetsTheRoleMovesTheCameraAndQuits()
    {
        MainWindow menu = Menu();
        Transform camera = Object.FindObjectOfType<Camera>().transform;
        Vector3 spot2 = new Vector3(4f, 1f, -5f);
        Host.Seconds(1.2f);
        // After 1.2 s the glide to position 2 has finished and the camera sits exactly on it.
        Assert.Equal(spot2, camera.position);
        menu.SurvivalButton.onClick.Invoke();
        PersonWindow persons = Window.GetWindow<PersonWindow>();
        Assert.True(persons.gameObject.activeSelf && !menu.gameObject.activeSelf && !persons.ManiacMod);
        Host.Seconds(1.2f);
        // Opening the person window sends the camera elsewhere; Back brings it to position 2
        // again.
        Assert.NotEqual(spot2, camera.position);
        Named<Button>("Back").onClick.Invoke();
        Host.Seconds(1.2f);
        Assert.Equal(spot2, camera.position);
        menu.HuntingButton.onClick.Invoke();
        Assert.True(persons.gameObject.activeSelf && persons.ManiacMod);
        menu.ExitButton.onClick.Invoke();
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>One person at a time with perks, locked text, live bank, Switch, and Play into the client window.</summary>
    [Fact]
    public void PersonWindowShowsSwitchesAndPlays()
    {
        Menu().SurvivalButton.onClick.Invoke();
        Assert.Equal("Alex", Scenes.Title.text);
        Assert.Equal("Quick on his feet.", Scenes.Description.text);
        Assert.Equal(3, Object.FindObjectsOfType<Image>().Count(i => i.name.StartsWith("Icon")));
        Assert.Equal("0", Scenes.BankSS.text);
        Scenes.Next.onClick.Invoke();
        Assert.Equal("Leader", Named<Image>("Icon 0").sprite.name);
        Scenes.Next.onClick.Invoke();
        Assert.Equal("Oleg", Scenes.Title.text);
        Assert.True(Shown("Locked") && !Shown("Play"));
        CoinSystem.SS = 70;
        Assert.Equal("70", Scenes.BankSS.text);
        Scenes.Switch.onClick.Invoke();
        Assert.Equal("Butcher", Scenes.Title.text);
        Assert.True(Shown("Play") && !Shown("Locked"));
        Scenes.Play.onClick.Invoke();
        Host.Frames(1);
        // Play stores the shown person and the role in UserInfo; the client window appears after
        // one frame.
        Assert.Same(Scenes.Maniacs[0], Scenes.UserInfo.Person);
        Assert.True(Scenes.UserInfo.ManiacMod);
        Assert.True(Window.GetWindow<ClientWindow>().gameObject.activeSelf && !Window.GetWindow<PersonWindow>().gameObject.activeSelf);
    }

    /// <summary>Prev from the first person goes to the last and Next from the last to the first, in both roles.</summary>
    [Fact]
    public void NextAndPrevWrapAroundInBothRoles()
    {
        Menu().SurvivalButton.onClick.Invoke();
        Button prev = Named<Button>("Prev");
        // With three survivors, Prev from index 0 goes to index 2, the person reached earlier by
        // two Nexts, and Next from 2 comes back to 0.
        prev.onClick.Invoke();
        Assert.Equal("Oleg", Scenes.Title.text);
        Scenes.Next.onClick.Invoke();
        Assert.Equal("Alex", Scenes.Title.text);
        Scenes.Switch.onClick.Invoke();
        // Switch shows the first hunter, Scenes.Maniacs[0], so the same wrap is checked on that
        // list.
        prev.onClick.Invoke();
        Assert.Equal("Shade", Scenes.Title.text);
        Scenes.Next.onClick.Invoke();
        Assert.Equal("Butcher", Scenes.Title.text);
    }

    /// <summary>Only a watched video pays 100 SS and saves; the menu locks for 10 minutes, the results screen drops the button.</summary>
    [Fact]
    public void RewardedVideoPaysOnlyWhenWatched()
    {
        try
        {
            Menu().SurvivalButton.onClick.Invoke();
            // A press with no queued answer and then a skipped video both pay nothing and leave
            // the button usable.
            Scenes.Bonus.onClick.Invoke();
            Advertisement.AnswerNextShowWith(ShowResult.Skipped);
            Scenes.Bonus.onClick.Invoke();
            Assert.Equal(0, CoinSystem.SS);
            Assert.True(Scenes.Bonus.interactable);
            Advertisement.AnswerNextShowWith(ShowResult.Finished);
            Scenes.Bonus.onClick.Invoke();
            // A finished video pays 100 SS, shows it at once, saves it under bank_ss and locks the
            // button.
            Assert.Equal("100", Scenes.BankSS.text);
            Assert.Equal(100, PlayerPrefs.GetInt("bank_ss"));
            Assert.False(Scenes.Bonus.interactable);
            Host.Seconds(474.5f);
            Text countdown = Named<Text>("Bonus Time");
            Assert.True(countdown.enabled && !Scenes.Bonus.interactable);
            // The lock lasts 600 s: 600 - 474.5 leaves 125.5 s, shown in whole minutes and seconds
            // as 2m 5s with a trailing space.
            Assert.Equal("2m 5s ", countdown.text);
            Host.Seconds(126f);
            Assert.True(Scenes.Bonus.interactable && !countdown.enabled);
            Scenes.Play.onClick.Invoke();
            Host.Load("Final");
            // On the results screen an unanswered press keeps the button; a finished video adds
            // another 100, for 200 saved, and hides it.
            Scenes.Bonus.onClick.Invoke();
            Assert.True(Scenes.Bonus.gameObject.activeSelf);
            Advertisement.AnswerNextShowWith(ShowResult.Finished);
            Scenes.Bonus.onClick.Invoke();
            Assert.Equal(200, PlayerPrefs.GetInt("bank_ss"));
            Assert.False(Scenes.Bonus.gameObject.activeSelf);
        }
        finally
        {
            // bonusTime is static and outlives the scenes; zero lets later tests find the bonus
            // unlocked.
            typeof(PersonWindow).GetField("bonusTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }
    }

    /// <summary>Translate uses the player's language or gives the text back; TransScript translates on every enable.</summary>
    [Fact]
    public void TextsFollowThePlayersLanguage()
    {
        string old = Translator.Language;
        try
        {
            Translator.Language = "ru";
            Assert.Equal("Победа!", Translator.Translate("Victory!"));
            Assert.Equal("Alex", Translator.Translate("Alex"));
            Menu().SurvivalButton.onClick.Invoke();
            Text label = Named<Text>("Play Label");
            Assert.Equal("Играть", label.text);
            label.gameObject.SetActive(false);
            // The label gets its source text back while hidden; enabling it again translates it
            // once more.
            label.text = "Play";
            label.gameObject.SetActive(true);
            Assert.Equal("Играть", label.text);
            Translator.Language = "en";
            Assert.Equal("Victory!", Translator.Translate("Victory!"));
        }
        finally
        {
            Translator.Language = old;
        }
    }
}
