/*
 * Play-mode tests for the menu scene, run through the Game harness: loading and saving the save,
 * the network time check, the weekly check-in and its rewards, settings, name entry, matchmaking,
 * the shop scenes, the avatar picker, side panels and the lucky draw. New Game and Menu start the
 * menu scene with a server mode (Nobody, Server, Stale) and an optional Save, and game.Saved reads
 * back what was written. Day helpers (Today, WeekKey, ThisWeek, DayCoins) tie the expectations to
 * the current week day.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void StartLoadsTheSaveIntoTheMenu()
    {
        var game = new Game(Nobody, new Save { name = "Bob", jinbi = 300, BackgroundMusicOn = false, SelectedIndex = 2 });
        // One frame lets the menu's start-up code apply the save before anything is read.
        Frames(1);
        Assert.Contains("AppLogger.init(YOUR_APP_KEY, appChannel)", game.Log.ToString());
        // Music off and sound on give the toggle sprites off and on, and only the role2 icon is
        // active for SelectedIndex 2.
        Assert.Equal(new[] { "off", "on" }, Gm.ToggleImages.Select(i => i.sprite.name));
        Assert.Equal(new[] { "role2" }, Gm.RoleIcons.Where(i => i.activeSelf).Select(i => i.name));
        Assert.True(Gm.CheckInPanel.activeSelf);
        Assert.Equal("Bob", Get<InputField>("NameInput").text);
        Assert.Equal("300", Get<Text>("Coins").text);
    }

    [Fact]
    public void SavedGameComesBackAndABrokenSaveIsIgnored()
    {
        new Game(Nobody, new Save { name = "Bob", jinbi = 70 });
        Gm.jinbi = 90;
        Gm.OwnedWeaponIndices[1] = 5;
        Gm.SaveGame();
        // Reloading scene 0 reads the save back. After a corrupt file is written, the load falls
        // back to defaults: zero coins and an empty name.
        Engine.Load(0);
        Assert.Equal((90, 5, "Bob"), (Gm.jinbi, Gm.OwnedWeaponIndices[1], Gm.wjname));
        System.IO.File.WriteAllText(Application.persistentDataPath + "/gamesave12.save", "{ broken");
        Engine.Load(0);
        Assert.Equal(0, Gm.jinbi);
        Assert.Equal("", Get<InputField>("NameInput").text);
    }

    [Fact]
    public void NetworkTimeVerifiesOnlyWithAReply()
    {
        new Game(Server);
        Until(() => Gm.TimeVerified);
        // Without a reply, the error panel appears and TimeVerified stays false even after more
        // frames.
        new Game(Nobody);
        Until(() => Obj("NetworkError").activeSelf);
        Frames(5);
        Assert.False(Gm.TimeVerified);
    }

    [Fact]
    public void NetworkErrorShowsWhyAndClearsOnAMatchingDate()
    {
        new Game(Nobody);
        Until(() => Obj("NetworkError").activeSelf);
        Assert.Equal("noNetwork", Get<Image>("NetworkError").sprite.name);
        // A stale server date shows the wrongDate image and leaves the check-in needing a load. A
        // later Menu start with the right date clears the error and sets the current week index to
        // Today.
        new Game(Stale);
        Until(() => Obj("NetworkError").activeSelf);
        Assert.Equal("wrongDate", Get<Image>("NetworkError").sprite.name);
        Assert.True(Get<DailyCheckIn>("Canvas").NeedsLoading);
        Menu();
        Assert.False(Obj("NetworkError").activeSelf);
        Assert.Equal(Today, Get<DailyCheckIn>("Canvas").CurrentWeekIndex);
    }

    [Fact]
    public void CheckingInTodayPaysAndSaves()
    {
        var game = Menu(ThisWeek());
        // Buttons zhou1 to zhou7 map to day indices 0 to 6, so today's button is Today + 1.
        string day = "zhou" + (Today + 1);
        game.Run("click " + day);
        Assert.Equal(DayCoins(Today), Gm.jinbi);
        Assert.True(Gm.CheckInStatus[Today]);
        Assert.False(Get<Button>(day).interactable);
        Assert.Equal(Today + 1, Get<DailyCheckIn>("Canvas").CheckedInDays);
        Assert.Equal(DayCoins(Today), game.Saved.jinbi);
        Assert.True(game.Saved.SignInStatus[Today]);
        // A second click is refused by the harness, and the coins don't change.
        Assert.Contains(day + " is not interactable", game.Run("click " + day));
        Assert.Equal(DayCoins(Today), Gm.jinbi);

        // Without a network reply, clicking today pays nothing. The save keeps this week's key and
        // a streak of 7.
        game = new Game(Nobody, ThisWeek(streak: 7));
        game.Run("click " + day);
        Assert.Equal((0, WeekKey(0), 7), (Gm.jinbi, game.Saved.TodayDate, game.Saved.TotalCheckInDays));
    }

    [Fact]
    public void MakeUpCheckInPaysThatDayAndShowsTheAd()
    {
        var game = Menu(new Save { name = "Bob" });
        // Picks two days that aren't today: 0 and 1 when today is 2 or later, otherwise 5 and 6.
        int[] days = Today > 1 ? new[] { 0, 1 } : new[] { 5, 6 };
        foreach (int day in days)
        {
            GameObject button = Obj("zhou" + (day + 1));
            // The handler is invoked directly, with the button made the selected object as a real
            // click would leave it.
            EventSystem.current.SetSelectedGameObject(button);
            button.GetComponent<Button>().onClick.Invoke();
            Assert.True(game.Saved.SignInStatus[day]);
        }
        Assert.Equal(days.Sum(DayCoins), game.Saved.jinbi);
        string log = game.Log.ToString();
        // The full-screen ad must be loaded before it is shown.
        Assert.True(log.IndexOf("Ad loaded: full-screen") < log.IndexOf("Ad shown: full-screen"));
    }

    [Fact]
    public void WeeklyRewardNeedsSevenDaysAndPaysOncePerDay()
    {
        Menu(ThisWeek(streak: 0));
        Assert.False(Get<Button>("WeeklyReward").interactable);
        // A streak of 7 enables the weekly reward. Claiming it pays 500, disables the button and
        // swaps reward0 for reward2.
        var game = Menu(ThisWeek(streak: 7));
        Assert.Equal("reward0", Get<Image>("WeeklyReward").sprite.name);
        game.Run("click WeeklyReward", "wait 0.1");
        Assert.Equal(500, Gm.jinbi);
        Assert.False(Get<Button>("WeeklyReward").interactable);
        Assert.Equal("reward2", Get<Image>("WeeklyReward").sprite.name);
        Assert.Equal(500, game.Saved.jinbi);
    }

    /// <summary>
    /// Rows: last week full adds its 7 days to a total of 3, giving 10; last week partial, days 4
    /// to 6 only, keeps 3; a save two weeks old resets to 0. Each case replaces the saved week with
    /// this one and clears its days.
    /// </summary>
    [Theory]
    [InlineData(1, true, 3, 10)]
    [InlineData(1, false, 3, 3)]
    [InlineData(2, true, 3, 0)]
    public void WeekChangeScoresClearsAndReplacesTheWeek(int weeksBack, bool fullWeek, int total, int expected)
    {
        var save = new Save { name = "Bob", TodayDate = WeekKey(weeksBack), TotalCheckInDays = total };
        for (int i = fullWeek ? 0 : 4; i < 7; i++) save.SignInStatus[i] = true;
        var game = Menu(save);
        Assert.Equal(expected, Get<DailyCheckIn>("Canvas").TotalStreakDays);
        Assert.Equal(WeekKey(0), game.Saved.TodayDate);
        Assert.All(game.Saved.SignInStatus, Assert.False);
    }

    [Fact]
    public void NoSavedWeekSeedsThisWeek()
    {
        var game = Menu();
        Assert.Equal(WeekKey(0), game.Saved.TodayDate);
        // With no saved week, every day before today counts as missed.
        Assert.Equal(Today, Get<DailyCheckIn>("Canvas").MissedDays);
    }

    [Fact]
    public void SettingsToggleAndSave()
    {
        var game = new Game(Nobody);
        // Music is toggled once (off); Sound is toggled twice (back on).
        game.Run("click Settings", "click Music", "click Sound", "click Sound");
        Assert.True(Gm.SettingsPanel.activeSelf);
        Assert.Equal("off", Get<Image>("Music").sprite.name);
        Assert.Equal("on", Get<Image>("Sound").sprite.name);
        Assert.False(game.Saved.BackgroundMusicOn);
        Assert.True(game.Saved.SoundEffectsOn);
        game.Run("click CloseSettings");
        Assert.False(Gm.SettingsPanel.activeSelf);
    }

    [Fact]
    public void NameIsAskedForThenSaved()
    {
        var game = new Game(Nobody);
        // Start with no name asks for one instead of opening the ppym matchmaking panel.
        // Confirming closes the prompt, focuses the input and saves the name.
        game.Run("click Start");
        Assert.True(Gm.NamePrompt.activeSelf);
        Assert.False(Gm.ppym.activeSelf);
        game.Run("click EnterName", "type NameInput Bob", "click ConfirmName");
        Assert.False(Gm.NamePrompt.activeSelf);
        Assert.True(Get<InputField>("NameInput").isFocused);
        Assert.Equal("Bob", game.Saved.name);
    }

    [Fact]
    public void MatchmakingFillsTheIconsAndLoadsTheMatch()
    {
        var game = new Game(Nobody, new Save { name = "Bob", SelectedAvatarIndex = 4 });
        // Cancelling matchmaking stops the load: after 200 frames the menu is still up and the
        // icons are blank.
        game.Run("click Start", "click Cancel");
        Assert.False(Gm.ppym.activeSelf);
        Frames(200);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.All(Gm.MatchIcons, i => Assert.Equal("blank", i.sprite.name));
        game.Run("click Start");
        Assert.Equal("icon4", Gm.MatchIcons[0].sprite.name);
        // Kept because Gm points at the new scene's manager once the match loads.
        GameManager menu = Gm;
        Until(() => SceneManager.GetActiveScene().buildIndex == 1);
        Assert.DoesNotContain(menu.MatchIcons, i => i.sprite.name == "blank");
    }

    [Fact]
    public void ShopButtonsLoadTheShops()
    {
        var game = new Game(Nobody);
        foreach (var (button, scene) in new[] { ("RoleShop", "rwsd"), ("WeaponShop", "wqsd"), ("SkinShop", "szsd") })
        {
            game.Run("click " + button);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            game.Run("click Back");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void AvatarPickerUnlocksOwnedRolesAndSavesThePick()
    {
        var save = new Save { name = "Bob" };
        // Owning task id 3 unlocks icon3. The picker's icons are hidden until the Avatar panel
        // opens, and locked ones such as icon4 refuse clicks and show their wjs overlay.
        save.OwnedTaskIds[1] = 3;
        var game = new Game(Nobody, save);
        Assert.Contains("icon3 is hidden", game.Run("click icon3"));
        game.Run("click Avatar");
        Assert.Contains("icon4 is not interactable", game.Run("click icon4"));
        Assert.True(Obj("icon4").transform.Find("wjs").gameObject.activeSelf);
        Assert.False(Obj("icon3").transform.Find("wjs").gameObject.activeSelf);
        game.Run("click icon3");
        // Picking moves the marker onto the icon, sets the avatar image and saves index 3.
        Assert.Equal(Obj("icon3").transform.localPosition, Obj("Marker").transform.localPosition);
        Assert.Equal("icon3", Get<Image>("Avatar").sprite.name);
        Assert.Equal(3, game.Saved.SelectedAvatarIndex);
        game.Run("click CloseAvatar");
        Assert.False(Obj("AvatarPanel").activeSelf);
    }

    [Fact]
    public void ComingSoonJoinGroupAndVideo()
    {
        var game = new Game(Nobody);
        game.Run("click ComingSoon");
        Assert.True(Gm.ComingSoonPanel.activeSelf);
        // The coming-soon panel stays up for 110 frames and is gone by 130.
        Frames(110);
        Assert.True(Gm.ComingSoonPanel.activeSelf);
        Frames(20);
        Assert.False(Gm.ComingSoonPanel.activeSelf);
        // The first Video click loads the reward ad and the second shows it.
        game.Run("click JoinGroup", "click Video", "click Video");
        string log = game.Log.ToString();
        Assert.Contains("OpenURL https://jq.qq.com/", log);
        Assert.True(log.IndexOf("Ad loaded: reward") < log.IndexOf("Ad shown: reward"));
    }

    [Fact]
    public void LuckyDrawScrollsThenLogsThePrizeInTheWindow()
    {
        var game = new Game(Nobody);
        // A fixed seed makes DrawCount repeatable.
        UnityEngine.Random.InitState(4);
        game.Run("click Draw");
        int draws = Get<LuckyDraw>("DrawPanel").DrawCount;
        Transform[] prizes = Enumerable.Range(1, 7).Select(i => Obj("prize" + i).transform).ToArray();
        // 35 is prize2's starting height, 230 minus the 195 offset, used as the base of the scroll
        // distance.
        float start = 230 - 195;
        Frames(draws);
        float[] stopped = prizes.Select(p => p.localPosition.y).ToArray();
        Frames(3);
        Assert.Equal(stopped, prizes.Select(p => p.localPosition.y));
        // The 1363 cycle is compared with a double modulo so negative offsets wrap into range. For
        // example, 20 draws would move 40 × 11 + 100 = 540.
        Assert.Equal(((start - stopped[1]) % 1363 + 1363) % 1363, (40 * (draws - 9) + 100) % 1363f);
        // Only prize2 may stop in the 220 to 240 window, and that prize is logged.
        Assert.Equal(new[] { "prize2" }, prizes.Where(p => p.localPosition.y > 220 && p.localPosition.y < 240).Select(p => p.name));
        Assert.Contains("prize2", game.Log.ToString());
    }
}
