/*
 * Play-mode tests that start a match through the Game harness and check what the match scenes do:
 * dressing characters from the save, opponents' pathing and retargeting, smashing buildings, score
 * tiers, the leaderboard, the safe zone, off-screen arrows, hand swapping, the countdown, the
 * results panel, cameras, joystick, weather and effects. Each test first calls Match (or builds a
 * Game), then drives frames with Frames, Physics or Until. Between frames it issues harness
 * commands such as move, click, drag and key, and reads the scene back through Obj, Get and the Gm
 * manager. Scene state is rebuilt by every Match call, so tests don't depend on each other.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MatchTests
{
    /// <summary>
    /// Expression-bodied, so each access looks the object up again; after a second Match call in
    /// the same test these return the new scene's objects instead of stale ones.
    /// </summary>
    static GameObject Player => Obj("Player");
    static ChaseAgent Ai1 => Get<ChaseAgent>("AI1");

    /// <summary>Stops the opponents' own moves, so that only the test's moves touch anything.</summary>
    static void Still()
    {
        foreach (ChaseAgent ai in new[] { Get<ChaseAgent>("AI1"), Get<ChaseAgent>("AI2") }) ai.enabled = ai.agent.enabled = false;
    }

    /// <summary>Steps frames until a physics step has run after the last move.</summary>
    static void Physics() => Frames(2);

    [Fact]
    public void SpawnDressesEveryCharacter()
    {
        // The save's indices choose the parts: SelectedIndex 4 gives material role4,
        // SelectedCharacterIndex 2 gives rope skin skin2, and SelectedWeaponIndex 3 gives the
        // child weapon3.
        var game = Match(new Save { name = "Bob", SelectedIndex = 4, SelectedWeaponIndex = 3, SelectedCharacterIndex = 2 });
        Transform model = Player.transform.Find("rw(Clone)");
        // The model is instantiated as a clone, and the scene's original rw child must be gone
        // afterwards.
        Assert.Null(Player.transform.Find("rw"));
        Assert.Equal("role4", model.GetComponent<MeshRenderer>().material.name);
        Assert.Equal(model.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand").gameObject, Get<SwipeInput>("Player").LeftHandPosition);
        Assert.Equal("skin2", Get<MeshRenderer>("Obi Rope").material.name);
        GameObject weapon = Obj("PlayerWeapon");
        Assert.Equal(new[] { "weapon3(Clone)" }, weapon.transform.Cast<Transform>().Select(t => t.name));
        // With a weapon model attached, the weapon's own sphere collider is switched off; the
        // default save below has no weapon child and keeps it on.
        Assert.False(weapon.GetComponent<SphereCollider>().enabled);
        Assert.NotNull(Obj("AI1").transform.Find("rw(Clone)"));
        Assert.NotNull(Get<SwipeInput>("AI2").RightHandPosition);
        Assert.Equal("Bob", Gm.wanjianame[0]);
        // Slot 0 holds the save's name, and every other slot must be drawn from the NicknameList
        // on GameManager.
        Assert.All(Gm.wanjianame.Skip(1), n => Assert.Contains(n, Get<NicknameList>("GameManager").names));
        // Buildings at tier 2 or above get a NavMeshObstacle and lower tiers get none, so
        // opponents path through the low ones.
        foreach (Transform building in Obj("Scene").transform)
            Assert.Equal((int)building.GetComponent<BlockLevel>().CurrentTier >= 2, building.GetComponent<NavMeshObstacle>() != null);
        Assert.Contains("AppLogger.onSubStart(1)", game.Log.ToString());

        Match(new Save { name = "Bob" });
        Assert.Empty(Obj("PlayerWeapon").transform.Cast<Transform>());
        Assert.True(Get<SphereCollider>("PlayerWeapon").enabled);
        Assert.Equal("skin0", Get<MeshRenderer>("Obi Rope").material.name);
    }

    [Fact]
    public void OpponentsPathChaseCircleAndSeeTheCamera()
    {
        var game = Match();
        // Pushes the retarget interval far out, so the spawner's periodic retargeting (forced in
        // the next test by filling intervalTimer) can't replace the targets set by hand here.
        Get<CitySpawner>("GameManager").targetIntervalSeconds = 1000;
        // Far from its weapon, AI1 targets the weapon and paths to it with the NavMesh agent on.
        game.Run("move AI1 20 0 30");
        Physics();
        Assert.Equal(Obj("AI1Weapon"), Ai1.CurrentTarget);
        Assert.True(Ai1.agent.enabled);
        Assert.Equal(Obj("AI1Weapon").transform.position, Ai1.agent.destination);

        // The rope and body are moved together. At 60 units from the player at the origin, AI1
        // still paths, and its destination is the player's position.
        game.Run("move AI1Rope 60 0 0", "move AI1 60 0 2");
        Ai1.CurrentTarget = Player;
        Physics();
        Assert.True(Ai1.agent.enabled);
        Assert.Equal(new Vector3(0, 0, 0), Ai1.agent.destination);

        // At 10 units the agent is switched off and the opponent moves on its own, so it no longer
        // sits at the spot it was put on.
        game.Run("move AI1Rope 10 0 0", "move AI1 10 0 2");
        Ai1.CurrentTarget = Player;
        Physics();
        Assert.False(Ai1.agent.enabled);
        Assert.NotEqual(new Vector3(10, 0, 2), Obj("AI1").transform.position);

        Ai1.CurrentTarget = null;
        // With no target and IsInZone set, the next physics step aims AI1 at zxc.
        Get<PointDeductor>("AI1").IsInZone = true;
        Physics();
        Assert.Equal(Obj("zxc"), Ai1.CurrentTarget);

        Assert.True(Ai1.IsOnScreen);
        // Moving the rope to z = -300 takes the opponent out of the camera's view.
        game.Run("move AI1Rope 0 0 -300");
        Physics();
        Assert.False(Ai1.IsOnScreen);
    }

    [Fact]
    public void RetargetingPicksPlayersOrTheNearestBreakableBuilding()
    {
        Match();
        Still();
        var city = Get<CitySpawner>("GameManager");
        GameObject[] players = Gm.wanjia;
        bool sawBuilding = false, sawPlayer = false;
        for (int round = 0; round < 40; round++)
        {
            // Filling the timer to the interval forces a retarget on the next step, and each
            // retarget draws a new interval between 5 and 10 seconds.
            city.intervalTimer = city.targetIntervalSeconds;
            Physics();
            Assert.InRange(city.targetIntervalSeconds, 5, 10);
            foreach (ChaseAgent ai in city.aiUnits.Select(a => a.GetComponent<ChaseAgent>()))
            {
                // Each retarget picks either a player or the nearest building at tier 1 or below.
                // Forty rounds are run so that both outcomes turn up.
                if (players.Contains(ai.CurrentTarget)) { sawPlayer = true; continue; }
                sawBuilding = true;
                GameObject nearest = city.buildings.Where(b => b != null && (int)b.GetComponent<BlockLevel>().CurrentTier <= 1)
                    .OrderBy(b => Vector3.Distance(b.transform.position, ai.transform.position)).First();
                Assert.Equal(nearest, ai.CurrentTarget);
            }
        }
        Assert.True(sawBuilding && sawPlayer);

        // Keeps the first four surviving buildings; Frames(1) lets Unity finish the deferred
        // Destroy before retargeting. With only four left, every retarget must pick a player.
        foreach (GameObject building in city.buildings.Where(b => b != null).Skip(4)) UnityEngine.Object.Destroy(building);
        Frames(1);
        for (int round = 0; round < 20; round++)
        {
            city.intervalTimer = city.targetIntervalSeconds;
            Physics();
            Assert.All(city.aiUnits, ai => Assert.Contains(ai.GetComponent<ChaseAgent>().CurrentTarget, players));
        }
    }

    [Fact]
    public void SmashingBreaksBuildingsUpToTheWeaponLevel()
    {
        var game = Match();
        Still();
        // Building1 at x = 16 breaks: one point, a hit effect and the player's hit sound.
        game.Run("move PlayerWeapon 16 0 0");
        Physics();
        Assert.False(Obj("building1"));
        Assert.Equal(1, Gm.defen[0]);
        Assert.NotNull(Obj("HitEffect(Clone)"));
        Assert.True(Get<AudioSource>("Player").isPlaying);
        // Building4 at z = 22 survives and the score stays 1, because the level-1 weapon can't
        // break it.
        game.Run("move PlayerWeapon 0 0 22");
        Physics();
        Assert.True(Obj("building4"));
        Assert.Equal(1, Gm.defen[0]);

        // With sound effects off, the smash still scores but plays nothing.
        game = Match(new Save { name = "Bob", SoundEffectsOn = false });
        game.Run("move PlayerWeapon 16 0 0");
        Physics();
        Assert.Equal(1, Gm.defen[0]);
        Assert.False(Get<AudioSource>("Player").isPlaying);
    }

    /// <summary>
    /// Puts the weapon one unit on the victim's -x side, then steps until any score entry changes.
    /// The snapshot is copied with ToArray because defen is changed in place, so comparing against
    /// the same array would never differ.
    /// </summary>
    static void Hit(Game game, string weapon, string victim)
    {
        int[] before = Gm.defen.ToArray();
        Vector3 at = Obj(victim).transform.position;
        game.Run($"move {weapon} {at.x - 1} {at.y} {at.z}");
        Until(() => !Gm.defen.SequenceEqual(before));
    }

    [Fact]
    public void HittingARivalMovesTenPointsAndPushes()
    {
        var game = Match();
        Still();
        game.Run("move AI1 6 0 -6");
        // AI1 starts at 4 so the hit shows the clamp: 4 - 10 goes to 0, not -6, while the player
        // gains 10.
        Gm.defen[1] = 4;
        Hit(game, "PlayerWeapon", "AI1");
        Assert.Equal(new[] { 10, 0, 0 }, Gm.defen);
        // The push is (10, 3, 0), along +x away from the weapon that came in from the -x side,
        // plus an upward part.
        Assert.Equal(new Vector3(10, 3, 0), Get<Rigidbody>("AI1").velocity);
        Assert.False(Ai1.ShouldLevelRotation);
        Assert.True(Get<AudioSource>("AI1").isPlaying);
        // Lifts the player's weapon out of reach so it can't hit again while AI2's weapon strikes
        // the player, moving the player's 10 points to AI2.
        game.Run("move PlayerWeapon 0 50 0");
        Hit(game, "AI2Weapon", "Player");
        Assert.Equal(new[] { 0, 0, 10 }, Gm.defen);

        game = Match(new Save { name = "Bob", SoundEffectsOn = false });
        Still();
        game.Run("move AI1 6 0 -6");
        Hit(game, "PlayerWeapon", "AI1");
        Assert.False(Get<AudioSource>("AI1").isPlaying);
    }

    [Fact]
    public void GrowthUpgradesThePlayersWeaponAndModel()
    {
        var game = Match(new Save { name = "Bob", SelectedIndex = 3 });
        Still();
        game.Run("move AI1 6 0 -6");
        Hit(game, "PlayerWeapon", "AI1");
        game.Run("move PlayerWeapon 0 50 0");
        // Reaching 10 points lifts the weapon to level 2, with scale and mass both 1.6, and plays
        // the upgrade effect.
        Assert.Equal(2, Get<Weapon>("PlayerWeapon").WeaponLevel);
        Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), Obj("PlayerWeapon").transform.localScale);
        Assert.Equal(1.6f, Get<Rigidbody>("PlayerWeapon").mass);
        Assert.True(Obj("UpgradeEffect(Clone)").activeSelf);
        var grow = Get<GrowAndFade>("Player");
        Assert.True(grow.IsSwitching);
        // During the switch, model 3 is shown and growing from a tiny scale; after 60 frames the
        // switch ends and that model is hidden again.
        Frames(1);
        Assert.True(grow.CharacterModels[3].activeSelf);
        Assert.True(grow.CharacterModels[3].transform.localScale.x > 0.0025f);
        Frames(60);
        Assert.Equal(10, Gm.defen[0]);
        Assert.False(grow.IsSwitching);
        Assert.False(grow.CharacterModels[3].activeSelf);
    }

    /// <summary>
    /// Thresholds seen in the rows: 10 gives level 2 (1.6), 20 gives level 3 (2.2), 40 gives level
    /// 4 (3). Going from 0 to 45 crosses three tiers and plays three effects; 45 - 30 = 15 drops to
    /// level 2 with no effect; 5 - 9 clamps to 0 at level 1.
    /// </summary>
    [Theory]
    [InlineData(9, 1, 2, 1.6f, 1)]
    [InlineData(19, 1, 3, 2.2f, 1)]
    [InlineData(39, 1, 4, 3f, 1)]
    [InlineData(0, 45, 4, 3f, 3)]
    [InlineData(45, -30, 2, 1.6f, 0)]
    [InlineData(5, -9, 1, 1f, 0)]
    public void ScoreTiersSetLevelScaleMassAndEffects(int start, int change, int level, float size, int effects)
    {
        Match();
        Gm.defen[0] = start;
        Gm.AddScore(Player, change);
        Assert.Equal(Math.Max(0, start + change), Gm.defen[0]);
        Assert.Equal(level, Get<Weapon>("PlayerWeapon").WeaponLevel);
        Assert.Equal(new Vector3(size, size, size), Obj("PlayerWeapon").transform.localScale);
        Assert.Equal(size, Get<Rigidbody>("PlayerWeapon").mass);
        Assert.Equal(effects, Engine.Objects.Count(o => o.name == "UpgradeEffect(Clone)"));
    }

    [Fact]
    public void LeaderboardRanksWithTiesToTheLowerIndex()
    {
        Match();
        // Player and AI2 tie at 5. The tie goes to the lower index, so ranks are {2, 1, 3}: AI1
        // first, player second, AI2 third.
        Gm.defen = new[] { 5, 8, 5 };
        Frames(2);
        Assert.Equal(new[] { 2, 1, 3 }, Gm.Ranks);
        Assert.Equal(new[] { "8", "5", "5" }, Gm.defentext.Select(t => t.text));
        Assert.Equal(new[] { Gm.wanjianame[1], "Bob", Gm.wanjianame[2] }, Gm.RankNameTexts.Select(t => t.text));
        // Only the player's row, second in the sorted list, shows the wjbj background.
        Assert.Equal(new[] { false, true, false }, Gm.defentext.Select(t => t.transform.parent.Find("wjbj").GetComponent<Image>().enabled));
        Assert.Equal("5", Get<Text>("MyScore").text);
        // Crowns sit 4 units above their holders in rank order: crown1 over AI1 and crown2 over
        // the player.
        Assert.Equal(Obj("AI1").transform.position + new Vector3(0, 4, 0), Obj("crown1").transform.position);
        Assert.Equal(Player.transform.position + new Vector3(0, 4, 0), Obj("crown2").transform.position);

        Gm.AddScore(Player, 3);
        Text up = Get<Text>("ScorePopup(Clone)");
        Assert.Equal(("+3", 1f), (up.text, up.color.g));
        // Removed at once so the next lookup finds the new popup, not this one. A gain shows green
        // 1 and a loss green 0.
        UnityEngine.Object.DestroyImmediate(up.gameObject);
        Gm.AddScore(Player, -2);
        Text down = Get<Text>("ScorePopup(Clone)");
        Assert.Equal(("-2", 0f), (down.text, down.color.g));
    }

    [Fact]
    public void OutsideTheSafeZoneCostsAPointEveryTenFrames()
    {
        var game = Match();
        Still();
        float size = Obj("zxc").transform.localScale.x;
        Frames(10);
        // Ten frames are enough for the zxc zone to shrink.
        Assert.True(Obj("zxc").transform.localScale.x < size);
        Gm.defen[0] = 5;
        // At x = 300 the player sets IsInZone. The next ten frames cost one point (5 to 4) and
        // show the penalty and arrow indicators.
        game.Run("move Player 300 0 0");
        Physics();
        Assert.True(Get<PointDeductor>("Player").IsInZone);
        Frames(10);
        Assert.Equal(4, Gm.defen[0]);
        Assert.True(Obj("Penalty").activeSelf);
        Assert.True(Obj("zoneArrow").activeSelf);
        game.Run("move Player 0 0 0");
        Physics();
        // Back at the origin, twenty frames cost nothing and both indicators hide.
        Frames(20);
        Assert.Equal(4, Gm.defen[0]);
        Assert.False(Obj("Penalty").activeSelf);
        Assert.False(Obj("zoneArrow").activeSelf);
    }

    [Fact]
    public void OffScreenOpponentsGetAnEdgeArrow()
    {
        var game = Match();
        Frames(2);
        Assert.False(Obj("arrow1").activeSelf);
        game.Run("move AI1Rope 300 0 0");
        Physics();
        Frames(1);
        Assert.True(Obj("arrow1").activeSelf);
        Vector3 at = Obj("arrow1").GetComponent<RectTransform>().anchoredPosition3D;
        // The arrow is clamped to the screen edge, so either |x| is 935 or |y| is 515. AI2, still
        // on screen, gets none.
        Assert.True(Math.Abs(at.x) == 935 || Math.Abs(at.y) == 515);
        Assert.False(Obj("arrow2").activeSelf);
    }

    [Fact]
    public void ACircleSwapsTheWeaponHand()
    {
        var game = Match();
        var swipe = Get<SwipeInput>("Player");
        Assert.True(swipe.isLeftHand);
        // One drag tracing a full square loop plus one extra step swaps the weapon to the right
        // hand.
        game.Run("drag 500,500 500,400 400,400 400,500 500,500 500,400");
        Assert.False(swipe.isLeftHand);
        Assert.Equal(swipe.RightHandPosition.transform.position, swipe.WeaponHand.transform.position);
        // The same loop split over two drags doesn't swap, so the loop must fall within one drag.
        game.Run("drag 500,500 500,400 400,400 400,500");
        game.Run("drag 500,500 500,400");
        Assert.False(swipe.isLeftHand);
        // A loop turning the other way swaps back to the left hand.
        game.Run("drag 500,500 600,500 600,600 500,600 500,500 600,500");
        Assert.True(swipe.isLeftHand);
        Assert.Equal(swipe.LeftHandPosition.transform.position, swipe.WeaponHand.transform.position);
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsThenTheResults()
    {
        Match();
        var timer = Get<CountdownTimer>("Timer");
        // Sixty frames count down one second, so three minutes show 02:59 and 126 seconds show
        // 02:05.
        Frames(60);
        Assert.Equal("02:59", Get<Text>("Time").text);
        timer.TotalTime = 126;
        Frames(60);
        Assert.Equal("02:05", Get<Text>("Time").text);
        timer.TotalTime = 2;
        // With 2 seconds left, half a second in, the results are still hidden. Once time runs out
        // the clock reads 00:00.
        Frames(30);
        Assert.False(Obj("Result").activeSelf);
        Until(() => Obj("Result").activeSelf);
        Assert.Equal("00:00", Get<Text>("Time").text);
    }

    /// <summary>
    /// Freezes opponents, sets the final scores and lets the last second run out. The extra frame
    /// lets the end-of-match handling finish before AI1 is re-enabled, so the caller can check that
    /// an ended match doesn't retarget it.
    /// </summary>
    static void EndMatch(params int[] scores)
    {
        Still();
        Gm.defen = scores;
        Get<CountdownTimer>("Timer").TotalTime = 1;
        Until(() => Gm.GameEnded);
        Frames(1);
        Ai1.enabled = true;
    }

    [Theory]
    [InlineData(40, 50, "120", "rank1", false)]
    [InlineData(20, 0, "100", "rank0", true)]
    public void ResultsShowScoreRankPoseAndEndTheMatch(int mine, int rival, string videoCoins, string rank, bool win)
    {
        var game = Match(new Save { name = "Bob", SelectedIndex = 2 });
        EndMatch(mine, rival, 10);
        Assert.Equal(mine.ToString(), Get<Text>("BaseScore").text);
        Assert.Equal(videoCoins, Get<Text>("VideoCoins").text);
        Assert.Equal(rank, Get<Image>("Rank").sprite.name);
        // Only the character matching SelectedIndex 2 is shown, posed with win or loer depending
        // on whether the player came first.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 9).Where(i => Gm.Characters[i].activeSelf));
        var pose = Gm.Characters[2].GetComponent<Animator>();
        Assert.Equal((win, !win), (pose.GetBool("win"), pose.GetBool("loer")));
        var results = Get<ResultPanel>("Result");
        Assert.Equal(Gm.RankNameTexts.Select(t => t.text), results.name.Select(t => t.text));
        Assert.Equal(Gm.defentext.Select(t => t.text), results.ScoreLabels.Select(t => t.text));
        // The row holding the player's rank uses the myRow background.
        Assert.Equal("myRow", results.RankBackgrounds[Gm.Ranks[0] - 1].sprite.name);
        string log = game.Log.ToString();
        Assert.Contains("AppLogger.onPassFail(True)", log);
        Assert.Contains($"AppLogger.onEvent(Bob/得分:{mine}, @last)", log);
        Assert.Contains($"AppLogger.onEvent(Bob/名次:{Gm.Ranks[0]}, @last)", log);
        Assert.False(Obj("Joystick").activeSelf);
        Ai1.CurrentTarget = null;
        Get<PointDeductor>("AI1").IsInZone = true;
        // After the end, retargeting doesn't happen and added score is ignored.
        Gm.AddScore(Player, 5);
        Physics();
        Assert.Null(Ai1.CurrentTarget);
        Assert.Equal(mine, Gm.defen[0]);
    }

    [Fact]
    public void BackToMenuPaysTheScoreAndSaves()
    {
        var game = Match(new Save { name = "Bob", jinbi = 100 });
        EndMatch(30, 0, 0);
        game.Run("click Home");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Going home pays the match score into the coins, 100 + 30 = 130, in both the save and the
        // manager, and returns to scene 0.
        Assert.Equal(130, game.Saved.jinbi);
        Assert.Equal(130, Gm.jinbi);
        string log = game.Log.ToString();
        Assert.Contains("AppLogger.onReward(直接领取金币, 30, @last)", log);
        Assert.Contains("AppLogger.onSubEnd(1)", log);
    }

    [Fact]
    public void EscapePausesResumeAndQuit()
    {
        var game = Match();
        game.Run("key Escape");
        Assert.True(Obj("PausePanel").activeSelf);
        game.Run("click Resume");
        Assert.False(Obj("PausePanel").activeSelf);
        game.Run("key Escape", "click Quit");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("AppLogger.onSubEnd(1)", game.Log.ToString());
    }

    [Fact]
    public void CamerasFollowAndNudge()
    {
        var game = Match();
        game.Run("move Player 5 0 5", "wait 0.1");
        Transform camera = Obj("Main Camera").transform;
        // The camera keeps an offset of (0, 15, -15) from the player at (5, 0, 5). The map camera
        // is 80 up, the marker 60 up and the name label 3 up.
        Assert.Equal(new Vector3(5, 15, -10), camera.position);
        Assert.Equal(new Vector3(5, 80, 5), Obj("MapCamera").transform.position);
        Assert.Equal(new Vector3(5, 60, 5), Obj("PlayerMarker").transform.position);
        Assert.Equal(new Vector3(5, 3, 5), Obj("name0").transform.position);
        // Each nudge click moves the camera half a unit; the four cancel out back to (5, 15, -10).
        foreach (var (button, step) in new[] { ("CamForward", new Vector3(0, 0, 0.5f)), ("CamBackward", new Vector3(0, 0, -0.5f)), ("CamLeft", new Vector3(-0.5f, 0, 0)), ("CamRight", new Vector3(0.5f, 0, 0)) })
        {
            Vector3 before = camera.position;
            game.Run("click " + button, "wait 0.1");
            Assert.Equal(before + step, camera.position);
        }
        // After a nudge the camera no longer follows: the player moves to the origin and the
        // camera stays. CamFollow restores the offset from the origin.
        game.Run("move Player 0 0 0", "wait 0.1");
        Assert.Equal(new Vector3(5, 15, -10), camera.position);
        game.Run("click CamFollow", "wait 0.1");
        Assert.Equal(new Vector3(0, 15, -15), camera.position);
    }

    [Fact]
    public void JoystickPullsBackAndStopsASlowSlide()
    {
        var game = Match();
        var body = Get<Rigidbody>("Player");
        game.Run("move Player 0 0 20", "click Joystick");
        Assert.Equal(new Vector3(0, 3, -17), body.velocity);
        game.Run("move Player 0 0 0");
        // A slide of (8, -3, 6) loses its horizontal parts and keeps the vertical one.
        body.velocity = new Vector3(8, -3, 6);
        game.Run("click Joystick");
        Assert.Equal(new Vector3(0, -3, 0), body.velocity);
    }

    [Fact]
    public void WeatherComesInBatchesThatLastTenToNinetyNineSeconds()
    {
        Match();
        Transform weather = Obj("Weather").transform;
        GameObject[] batch = weather.Cast<Transform>().Select(t => t.gameObject).ToArray();
        Assert.Equal(Get<WeatherSpawner>("Weather").spawnCount, batch.Length);
        Assert.InRange(batch.Length, 0, 49);
        // 595 frames is just under 10 seconds, so no weather object has expired yet. By 99 seconds
        // every one is gone.
        Frames(595);
        Assert.All(batch, w => Assert.True(w));
        Frames(99 * 60 - 595);
        Assert.All(batch, w => Assert.False(w));
    }

    [Fact]
    public void EffectsAnimateHideAndRecolour()
    {
        var game = new Game(Nobody);
        Image glow = Obj("bjfg").GetComponent<Image>();
        // Over 60 frames the bjfg glow alpha swings from about 55/255 up to near 1.
        float[] alphas = Enumerable.Range(0, 60).Select(_ => { Frames(1); return glow.color.a; }).ToArray();
        Assert.InRange(alphas.Min(), 55 / 255f - 0.01f, 0.5f);
        Assert.InRange(alphas.Max(), 0.9f, 1f);
        // The top bar is scaled by 1920/2280, and its position is scaled by the same factor.
        Assert.Equal(1920f / 2280, Obj("TopBar").transform.localScale.x);
        Assert.Equal(new Vector3(600 * 1920f / 2280, 480 * 1920f / 2280, 0), Obj("TopBar").transform.localPosition);

        game = Match();
        Still();
        Assert.Equal("sunset", Get<ParticleSystem>("Fireworks").colorOverLifetime.color.name);
        Gm.AddScore(Player, 1);
        Frames(1);
        float y = Obj("ScorePopup(Clone)").transform.localPosition.y;
        Frames(1);
        // The score popup rises 7 units per frame.
        Assert.Equal(y + 7, Obj("ScorePopup(Clone)").transform.localPosition.y);
        game.Run("drag 10,10");
        Assert.False(Obj("Tip").activeSelf);
        game.Run("move PlayerWeapon 16 0 0");
        Physics();
        GameObject effect = Obj("HitEffect(Clone)");
        Assert.True(effect);
        // The hit effect is gone after 121 frames, about two seconds.
        Frames(121);
        Assert.False(effect);

        var pose = Get<AnimationSwitcher>("AI1");
        Animator animator = Obj("AI1").transform.Find("rw(Clone)").GetComponent<Animator>();
        // Each play call must leave exactly one of the four animator bools set.
        foreach (var (play, state) in new (Action, string)[] { (pose.PlayIdle, "idle"), (pose.PlayRun, "run"), (pose.PlayLose, "loer"), (pose.PlayWin, "win") })
        {
            play();
            Assert.Equal(new[] { state }, new[] { "idle", "run", "loer", "win" }.Where(animator.GetBool));
        }
    }
}

public class AdTests
{
    sealed class Listener : ByteDance.Union.IDislikeInteractionListener { }

    [Fact]
    public void AdDislikeReachesTheJavaAdObject()
    {
        // Console output is captured, because the Java object wrapper in this harness writes each
        // call it forwards there.
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        var dislike = new ByteDance.Union.AdDislike(new AndroidJavaObject("NativeExpressAd"));
        dislike.ShowDislikeDialog();
        dislike.SetDislikeInteractionCallback(new Listener());
        Assert.Contains("NativeExpressAd.showDislikeDialog()", log.ToString());
        Assert.Contains("NativeExpressAd.setDislikeInteractionCallback(DislikeInteractionCallback(AdTests+Listener))", log.ToString());
    }
}
