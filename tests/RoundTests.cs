/*
 * Tests a round from the tutorial tap to death and the return to the menu: jumping, scrolling,
 * scoring rings, speed steps, mushrooms, records, pause, and the placing of rings between the
 * teeth. Most tests start a round through the menu, then advance it by waits, by Game.Fly, or one
 * frame at a time. Others call the game's static methods or send trigger messages to a ring
 * directly. Positions are read from the pooled elements and the teeth sprites.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// All pooled rings, on screen or not, in pool order; tests sort them by x when order matters.
    /// </summary>
    private static List<Element> Rings
    {
        get { return PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements; }
    }

    /// <summary>
    /// The tips of the teeth, read off their sprites.
    /// </summary>
    private static float TeethY(Floor.EPart part)
    {
        // The top teeth point down, so their tip is the sprite's lowest edge; the bottom teeth
        // point up, so their tip is its highest.
        Bounds bounds = Program.Find("Teeth" + part).GetComponent<SpriteRenderer>().bounds;
        return part == Floor.EPart.Top ? bounds.min.y : bounds.max.y;
    }

    private static void StartRound(params string[] prefsLines)
    {
        Game.StartMenu(prefsLines);
        Game.Play();
    }

    [Fact]
    public void PlayBringsTheTutorialAndATapStartsTheRound()
    {
        Game.Start();
        Game.Run("wait 2", "tap Play", "wait 1");
        Assert.Equal(GUIController.EState.Tutorial, GUIController.State);
        Assert.True(Game.IsShown("TutorialPicture"));

        string output = Game.Run("tap 540 1400");

        Assert.Equal(GameController.EState.Gameplay, GameController.State);
        // The tap counts the first game in TotalGames and jumps at once.
        Assert.Equal(1, Saving.GetValue("TotalGames"));
        Assert.Contains("[sound] Jump", output);
    }

    [Fact]
    public void TapsJumpAndTheWorldScrollsLeftAtTheGameplayVelocity()
    {
        StartRound();
        Element floor = PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements[0];
        float x = floor.CachedTransform.position.x;

        string output = Game.Run("wait 0.2", "tap 540 1400", "wait 0.5");

        // Exactly one jump is in this output: one occurrence splits it into two pieces.
        Assert.Equal(2, output.Split("[sound] Jump").Length);
        // The floor moves for 43 frames of 1/60 second: 12 for wait 0.2, one for the tap and 30
        // for wait 0.5.
        Assert.True(System.Math.Abs(x + GameController.GameplayVelocity * (43f / 60f) - floor.CachedTransform.position.x) < 0.01f, GameController.GameplayVelocity + " " + x + " " + floor.CachedTransform.position.x);
    }

    [Fact]
    public void ScoreCountsEachRingOnceSpeedStepsAndMushroomsAreSaved()
    {
        StartRound();
        Game.Fly(12f);

        int score = MonoSingleton<GUIController>.Instance.Score;
        Assert.Equal(GameController.EState.Gameplay, GameController.State);
        // At least one speed step must have happened for the velocity check below to test it.
        Assert.True(score >= GeneratorValues.VELOCITY_HITS_STEP, "score " + score);
        // Every ring that spawned again was passed, and so were those already behind the player.
        int passed = LevelGenerator.RingSpawnNumber - 3 + Rings.Count(r => r.CachedTransform.position.x < Player.Instance.CachedTransform.position.x);
        Assert.Equal(passed, score);
        // Steps come by integer division, so a score of twice VELOCITY_HITS_STEP plus one still
        // gives two steps.
        Assert.Equal(GeneratorValues.VELOCITY_MIN + GeneratorValues.VELOCITY_STEP * (score / GeneratorValues.VELOCITY_HITS_STEP), GameController.GameplayVelocity);
        // Every third ring carries a mushroom, so a score of 10 saves 3.
        Assert.Equal(score / 3, Saving.GetValue("Mushrooms"));
    }

    [Fact]
    public void ANewRecordShowsTheFlagAndIsKeptForTheNextStart()
    {
        string prefs = Game.StartMenu();
        Game.Play();
        // Starting from no record, eight seconds of flying beat it.
        string output = Game.Fly(8f);

        Assert.Contains("[sound] NewRecord", output);
        Assert.True(Game.IsShown("Flag"));
        Assert.Equal(MonoSingleton<GUIController>.Instance.Score, Saving.GetValue("Record"));

        Game.Run("wait 6");
        int record = Saving.GetValue("Record");
        Game.Start(prefs);
        Game.Run("wait 2");
        string shown = "MenuRecord (0.00, 3.80) \"BEST " + record + "\"";
        Assert.Contains(shown, Game.Show());

        // An ordinary score takes the plain format.
        UnityEngine.Object.FindObjectOfType<MenuRecord>().SetValue(record, false);
        Assert.Contains(shown, Game.Show());
    }

    [Fact]
    public void ATapInsideARingGivesOneMoreJumpAsThePlayerLeavesIt()
    {
        StartRound();
        Game.Fly(2f);
        Element ring = Rings.OrderBy(r => r.CachedTransform.position.x).First(r => r.CachedTransform.position.x > -2.5f);
        // Fly(0.01f) runs a single frame, since 0.01 × 60 = 0.6 lets its loop run once. The 600
        // frames bound the wait for the ring to reach x = -2.5.
        for (int frame = 0; frame < 600 && ring.CachedTransform.position.x > -2.5f; frame++)
        {
            Game.Fly(0.01f);
        }

        Assert.Contains("[sound] Jump", Game.Run("tap 540 1400"));
        int score = MonoSingleton<GUIController>.Instance.Score;
        string output = string.Empty;
        // Steps frame by frame until the ring scores, keeping the output of the frame where the
        // kept jump fires.
        for (int frame = 0; frame < 600 && MonoSingleton<GUIController>.Instance.Score == score; frame++)
        {
            output = Game.Run("wait 0.01");
        }

        Assert.Contains("[sound] Jump", output);
        // The kept jump is spent once it fires.
        Assert.False(GameController.AutoJump);

        // Back inside the ring that has scored, a tap keeps no jump for the next ring.
        ring.CachedTransform.position = Player.Instance.CachedTransform.position;
        Game.Run("wait 0.02", "tap 540 1400");
        Assert.False(GameController.AutoJump);
    }

    [Fact]
    public void TheTeethKillThenTheMenuReturnsAndTheNextRoundStartsAfresh()
    {
        StartRound();
        Game.Fly(3f);
        string output = string.Empty;
        // With no more taps the player falls; up to 600 frames wait for the death sound.
        for (int frame = 0; frame < 600 && !output.Contains("[sound] Death"); frame++)
        {
            output = Game.Run("wait 0.01");
        }

        Assert.InRange(Player.Instance.CachedTransform.position.y, TeethY(Floor.EPart.Bottom), TeethY(Floor.EPart.Bottom) + 0.9f);
        Assert.True(Game.IsShown("DeathFlicker"));
        // Death shakes the camera off its resting position at z = -10.
        Assert.NotEqual(Vector3.zero, Camera.main.transform.position - new Vector3(0f, 0f, -10f));
        Game.Run("wait 0.7");
        // Within 0.7 seconds of death, every ring has shrunk to zero width.
        Assert.All(Rings, r => Assert.Equal(0f, r.CachedTransform.localScale.x));

        output = Game.Run("wait 2");
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID: reported " + Saving.GetValue("Record"), output);
        Assert.Equal(GUIController.EState.Main, GUIController.State);
        Assert.True(Game.IsShown("Play"));
        // After the reset, the leftmost ring sits at half the world width plus half a ring.
        Assert.Equal(MonoSingleton<MainCamera>.Instance.HalfWorldSize.x + Rings[0].HalfSize.x, Rings.Min(r => r.CachedTransform.position.x));

        Game.Run("tap Play", "wait 0.2");
        Assert.Equal(0, MonoSingleton<GUIController>.Instance.Score);
    }

    [Fact]
    public void PauseSuspendsTheRoundAndResumeCarriesOn()
    {
        StartRound();
        Game.Run("wait 0.3", "pause");
        Vector3 position = Player.Instance.CachedTransform.position;

        Game.Run("wait 1");

        Assert.Equal(GameController.EState.SuspendedGameplay, GameController.State);
        Assert.Contains(Game.Show(), line => line.StartsWith("Player(Clone)") && line.EndsWith("[player0_pause]"));
        // A second of waiting while suspended leaves the player where it was, showing its pause
        // sprite.
        Assert.Equal(position, Player.Instance.CachedTransform.position);
        Game.Run("resume", "wait 0.1");
        Assert.Equal(GameController.EState.Gameplay, GameController.State);
        Assert.NotEqual(position, Player.Instance.CachedTransform.position);
    }

    [Fact]
    public void RingsSpawnBetweenTheTeethAlternatelyUpAndDown()
    {
        Game.Start();
        Game.Run("wait 0.1");
        float last = Rings.OrderBy(r => r.CachedTransform.position.x).Last().CachedTransform.position.y;

        for (int i = 0; i < 50; i++)
        {
            LevelGenerator.SpawnElement(LevelGenerator.EElementType.Ring);
            Element ring = Rings.OrderBy(r => r.CachedTransform.position.x).Last();
            float y = ring.CachedTransform.position.y;
            // The ring's bottom lies between the bottom teeth tip and the top teeth tip less the
            // ring's height, so the whole ring fits between the teeth.
            Assert.InRange(y - ring.HalfSize.y, TeethY(Floor.EPart.Bottom), TeethY(Floor.EPart.Top) - ring.Size.y);
            // Spawns alternate about zero. After a ring at -1.2 the next is at -0.25 or higher;
            // after one at 0.8, the next is at -0.15 or lower.
            Assert.True(last < 0f ? y >= last + 0.95f : y <= last - 0.95f, last + " then " + y);
            last = y;
        }
    }

    [Fact]
    public void EveryThirdRingCarriesAMushroomAndThePoolHandsBackTheLeftmostRing()
    {
        Game.Start();
        Game.Run("wait 0.1");
        var carried = new List<int>();

        for (int spawn = 1; spawn <= 9; spawn++)
        {
            Element left = Rings.OrderBy(r => r.CachedTransform.position.x).First();
            // The first three spawns are the rings already placed, read in x order. From the
            // fourth on, the pool must hand back the leftmost ring, which is then moved 100 to the
            // right as if respawned, so the next leftmost follows.
            if (spawn > 3)
            {
                Assert.Same(left, PoolCollection.GetPool(LevelGenerator.EElementType.Ring).GetElement());
                left.CachedTransform.position += Vector3.right * 100f;
            }

            Element ring = spawn > 3 ? left : Rings.OrderBy(r => r.CachedTransform.position.x).ElementAt(spawn - 1);
            if (ring.CachedTransform.GetChild(0).gameObject.activeSelf)
            {
                carried.Add(spawn);
            }
        }

        Assert.Equal(new[] { 3, 6, 9 }, carried);
    }

    [Fact]
    public void ARingScoresOncePerSpawn()
    {
        StartRound();
        Element ring = Rings.OrderBy(r => r.CachedTransform.position.x).First();
        Collider2D player = Player.Instance.GetComponent<Collider2D>();

        ring.SendMessage("OnTriggerExit2D", player);
        ring.SendMessage("OnTriggerExit2D", player);
        // Leaving the same ring twice scores only once.
        Assert.Equal(1, MonoSingleton<GUIController>.Instance.Score);

        // After the pool hands the ring back as a new spawn, it scores again.
        Assert.Same(ring, PoolCollection.GetPool(LevelGenerator.EElementType.Ring).GetElement());
        ring.SendMessage("OnTriggerExit2D", player);
        Assert.Equal(2, MonoSingleton<GUIController>.Instance.Score);
    }

    [Fact]
    public void TheSpeedStepsEveryFewHitsAndStopsAtTheMaximum()
    {
        StartRound();
        for (int i = 0; i < GeneratorValues.VELOCITY_HITS_STEP; i++)
        {
            GameController.OnHit();
        }

        Assert.Equal(GeneratorValues.VELOCITY_MIN + GeneratorValues.VELOCITY_STEP, GameController.GameplayVelocity);

        for (int i = 0; i < 100; i++)
        {
            GameController.OnHit();
        }

        // The 100 further hits would go past VELOCITY_MAX, which holds as the cap.
        Assert.Equal(GeneratorValues.VELOCITY_MAX, GameController.GameplayVelocity);
    }

    [Fact]
    public void OnlyAHigherScoreIsARecord()
    {
        StartRound("Record=5", "TotalGames=1");
        GUIController gui = MonoSingleton<GUIController>.Instance;

        // Reaching the record of 5 exactly is no new record. A score of 6 is, and it is saved at
        // once with the flag shown.
        gui.IncreaseValue(GUIController.EGUI.Score, 5);
        Assert.False(Game.IsShown("Flag"));
        Assert.Equal(5, Saving.GetValue("Record"));

        gui.IncreaseValue(GUIController.EGUI.Score, 1);
        Assert.True(Game.IsShown("Flag"));
        Assert.Equal(6, Saving.GetValue("Record"));
    }
}
