/*
 * Drives GamePlay with typed commands (press, release, frames, click, show) and checks the result
 * through scene objects found with FindObjectsOfType and through the printed log. Ball positions
 * are read as local positions inside the balls' group, and the fixed seeds make the colours repeat
 * from run to run. Shoot turns a screen-pixel target into a swipe starting at the player. Frames
 * advances time so that flights, bursts and drops can finish before the asserts run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The board, shots, matches, drops, new rows and the dead line, played with typed swipes.</summary>
public class PlayTests : Play
{
    /// <summary>
    /// The tests take this as the height of one row in local units, about 127.78; the player's
    /// rise, a new row's offset and the camera's rise are all checked against it.
    /// </summary>
    const float Row = 150 * 23f / 27f;
    static readonly string[] Colours = { "White", "Red", "Yellow", "Pink", "Green", "Blue" };
    static C_GamePlayController Game => C_GamePlayController.instance;
    static CloneBall[] Shots => Object.FindObjectsOfType<CloneBall>();
    static Enemy[] Balls => Object.FindObjectsOfType<Enemy>();
    /// <summary>
    /// Single throws unless exactly one ball lies within 1 unit on both axes, so a changed layout
    /// fails here rather than later.
    /// </summary>
    static Enemy BallAt(float x, float y) => Balls.Single(b => Near(b.transform.localPosition.x - x) && Near(b.transform.localPosition.y - y));
    static bool Near(float d) => System.Math.Abs(d) < 1;
    /// <summary>
    /// The lowest row of the starting board sits at y = 8.5 * 150 = 1275.
    /// </summary>
    static Enemy[] BottomRow => Balls.Where(b => Near(b.transform.localPosition.y - 8.5f * 150)).ToArray();

    [Fact]
    public void GamePlayStartsWithThreeRowsThePlayersBallFromTheNextAndTheFrameRisesARow()
    {
        // Seeding with 5 and drawing twice gives the first two Range(1, 7) results that Start(5)
        // will reproduce; the test expects these as the player's kind and the next ball's kind.
        Random.InitState(5);
        int first = Random.Range(1, 7), second = Random.Range(1, 7);
        Start(5);
        Do("frames 130", "click playButton", "frames 2");
        // Grouped by rounded height, top row first, so the expected 13, 12, 13 reads from the top
        // down.
        var rows = Balls.GroupBy(b => System.MathF.Round(b.transform.localPosition.y)).OrderByDescending(r => r.Key).Select(r => r.Count());
        Assert.Equal(new[] { 13, 12, 13 }, rows);
        Assert.All(Balls, b => Assert.Contains(b.tag, Colours));
        Assert.Equal(first, C_Player.instance.kindOfBall);
        Assert.Equal(second, C_NextBall.instance.kindOfBall);

        Frames(40);
        Assert.Equal(Row, C_Player.instance.rect.localPosition.y, 3);
        Assert.False(C_Player.instance.DontDestroy);
    }

    [Fact]
    public void ArrowTurnsTowardsThePointer()
    {
        StartGamePlay();
        Do("press 900 1500", "frames 1");
        Transform arrow = Object.FindObjectsOfType<C_Arrow>().Single().transform;
        Vector2 toPointer = (Vector2)Camera.main.ScreenToWorldPoint(new Vector3(900, 1500, 0)) - (Vector2)arrow.position;
        Assert.True((Vector2)arrow.up == toPointer.normalized);
    }

    [Fact]
    public void ASwipeFiresOneBallAtCappedSpeedAlongItAndAShortFlatOrDownwardOneFiresNothing()
    {
        StartGamePlay();
        Vector2 player = Commands.OnScreen(C_Player.instance);
        // These swipes are too short, too flat and downward in turn, and none of them may fire.
        foreach (Vector2 swipe in new[] { new Vector2(20, 20), new Vector2(400, 5), new Vector2(-200, -100) })
        {
            Shoot(player + swipe);
            Frames(5);
        }
        Assert.Empty(Shots);

        Shoot(player + new Vector2(300, 600));
        Frames(2);
        CloneBall shot = Assert.Single(Shots);
        Assert.Equal("Clone", shot.tag);
        Assert.Equal(10, shot.mrigid.velocity.magnitude, 3);
        // The velocity's slope must equal the swipe's 600 / 300 = 2, and its speed must be capped
        // at 10.
        Assert.Equal(2, shot.mrigid.velocity.y / shot.mrigid.velocity.x, 3);

        // A second swipe while the first ball is still flying must not add a shot.
        Shoot(player + new Vector2(0, 600));
        Frames(5);
        Assert.Single(Shots);
    }

    [Fact]
    public void AShotBouncesOffTheSideWall()
    {
        StartGamePlay();
        Shoot(Commands.OnScreen(C_Player.instance) + new Vector2(600, 250));
        Frames(2);
        CloneBall shot = Assert.Single(Shots);
        Assert.True(shot.direction.x > 0);
        float furthest = 0;
        // i++ and Frames(1) both run after each check, so furthest is the largest x over 40
        // successive frames.
        for (int i = 0; i < 40; i++, Frames(1)) furthest = System.Math.Max(furthest, shot.transform.localPosition.x);
        Assert.True(shot.direction.x < 0 && shot.direction.y > 0);
        // The shot must turn back at x = 540 - 70 = 470, overshooting by at most one frame's
        // travel, 1000 / 60 ≈ 16.7 units.
        Assert.InRange(furthest, 540 - 70, 540 - 70 + 1000 / 60f);
    }

    [Fact]
    public void AShotSettlesInTheFirstFreeSlotWithItsColourAndIsCounted()
    {
        StartGamePlay();
        Enemy above = BallAt(0, 8.5f * 150);
        // The target is 200 pixels below the bottom ball at x = 0, so the shot flies up into the
        // slot under it.
        Shoot(Commands.OnScreen(above) + new Vector2(0, -200));
        Frames(70);
        CloneBall shot = Assert.Single(Shots);
        Vector3 place = shot.transform.localPosition;
        // A settled ball is expected 140 below the bottom row and 75 to one side: 1275 - 140 =
        // 1135, x = ±75.
        Assert.Equal(8.5f * 150 - 140, place.y, 3);
        Assert.Equal(75, System.Math.Abs(place.x), 3);
        Assert.Equal(Colours[shot.kindOfBall - 1], shot.tag);
        Assert.Equal(1, C_Player.instance.countShot);
        Assert.False(Game.Run);
    }

    [Fact]
    public void AShotBesideTwoBallsOfItsColourBurstsThemForAPointEach()
    {
        StartGamePlay(7);
        Enemy[] inside = BottomRow.Where(b => System.Math.Abs(b.transform.localPosition.x) < 400).OrderBy(b => b.transform.localPosition.x).ToArray();
        // First throws when no neighbouring pair shares a colour, so this test relies on the board
        // that seed 7 gives.
        Enemy[] pair = inside.Zip(inside.Skip(1), (a, b) => new[] { a, b }).First(p => p[0].tag == p[1].tag);
        int score = Game.score_int;
        // Setting the player's kind to the pair's colour makes the shot a third match.
        C_Player.instance.kindOfBall = pair[0].kindOfBall;
        Shoot((Commands.OnScreen(pair[0]) + Commands.OnScreen(pair[1])) / 2 + new Vector2(0, -140));
        Frames(100);
        // The overloaded == makes a destroyed ball compare equal to null.
        Assert.True(pair[0] == null && pair[1] == null);
        Assert.Empty(Shots);
        // At least 3 points, one for each of the two balls and the shot, with room for any balls
        // that drop.
        Assert.InRange(Game.score_int - score, 3, 100);
        Assert.Equal(Game.score_int.ToString(), Game.score.text);
        Assert.NotEmpty(Object.FindObjectsOfType<UnScaleTimeParticleSystem>());
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip == pair[0].destroySound);
    }

    [Fact]
    public void ABallWithNothingLeftAboveItFalls()
    {
        StartGamePlay();
        Enemy hanging = BallAt(0, 8.5f * 150);
        int score = Game.score_int;
        // Flagging both balls a row above, at x = ±75, removes everything holding the bottom ball
        // at x = 0.
        BallAt(-75, 8.5f * 150 + Row).isDestroy = true;
        BallAt(75, 8.5f * 150 + Row).isDestroy = true;
        Frames(2);
        // After two frames the ball still hangs; it is expected to be gone within 30 more, with 3
        // points added.
        Assert.True(hanging != null);
        Frames(30);
        Assert.True(hanging == null);
        Assert.Equal(score + 3, Game.score_int);
    }

    [Fact]
    public void ThreeCountedShotsBringANewRowOnTopAndTheViewRises()
    {
        StartGamePlay();
        float top = Balls.Max(b => b.transform.localPosition.y), camera = Camera.main.transform.position.y;
        float hand = Game.handHoldBall.localPosition.x;
        for (int i = 0; i < 3; i++)
        {
            Shoot(Commands.OnScreen(C_Player.instance) + new Vector2(0, 600));
            Frames(90);
        }
        Frames(60);
        Assert.Equal(3, C_Player.instance.countShot);
        Enemy[] newRow = Balls.Where(b => b.transform.localPosition.y > top + 1).ToArray();
        Assert.Equal(12, newRow.Length);
        Assert.All(newRow, b => Assert.Equal(top + Row, b.transform.localPosition.y, 2));
        // Two rows up: one from the first rise, one from the new row.
        Assert.Equal(2 * Row, C_Player.instance.rect.localPosition.y, 3);
        // The camera rises by a hundredth of the rise in local units.
        Assert.Equal(camera + Row * 0.01f, Camera.main.transform.position.y, 3);
        Assert.Equal(hand - 75, Game.handHoldBall.localPosition.x, 3);
    }

    [Fact]
    public void ABallAtTheDeadLineEndsTheGameClearsTheBallsBelowAndKeepsABeatenHighScore()
    {
        StartGamePlay();
        // A high score of 1 is set so that the final score beats it.
        HighScoreController.instance.SetHSToDevice(1);
        float line = LoseAtTheDeadLine();
        Assert.DoesNotContain(Balls, b => b.transform.localPosition.y < line + 1);
        Assert.Contains("ShowAD", printed.ToString());
        Do("show");
        Assert.Equal(1, Count("panel losePanel"));
        // Count matches whole printed lines, so each panel text must be printed exactly once.
        Assert.Equal(1, Count($"text scoretextpanel: {Game.scoretextpanel.text}"));
        Assert.True(int.Parse(Game.scoretextpanel.text) > 1);
        Assert.Equal(1, Count($"text hstextpanel: {Game.scoretextpanel.text}"));
        Assert.Equal(int.Parse(Game.scoretextpanel.text), HighScoreController.instance.GetHSFromDevice());
    }

    /// <summary>Spawns a ball on the dead line and one below it, as new rows are spawned; answers the
    /// line's height in Enemies_Group.</summary>
    static float LoseAtTheDeadLine()
    {
        // The dead line's world position is turned into the group's local coordinates, which the
        // spawned balls and the test's heights use.
        Vector3 at = Game.enemies_group.InverseTransformPoint(GameObject.FindWithTag("DeadLine").transform.position);
        Game.SpawnEnemy(at);
        // A second ball 300 below the line lets the test check that balls under the line are
        // cleared.
        Game.SpawnEnemy(at - new Vector3(0, 300, 0));
        Frames(2);
        return at.y;
    }

    [Fact]
    public void ContinueShowsAnAdHidesTheLosePanelAndPlayGoesOn()
    {
        StartGamePlay();
        LoseAtTheDeadLine();
        Shoot(Commands.OnScreen(C_Player.instance) + new Vector2(0, 600));
        Frames(2);
        // After a loss a swipe must fire nothing until Continue is clicked.
        Assert.Empty(Shots);
        int ads = Count("ShowAD");

        Do("click continueButton", "frames 1", "show");
        Assert.Equal(ads + 1, Count("ShowAD"));
        Assert.Equal(0, Count("panel losePanel"));
        Assert.False(Game.continueButton.activeSelf || Game.isPauseLose);
        Shoot(Commands.OnScreen(C_Player.instance) + new Vector2(0, 600));
        Frames(2);
        Assert.Single(Shots);
    }

    [Fact]
    public void AnExplosionGoesOnWhileTheGameIsPaused()
    {
        StartGamePlay();
        BottomRow.First().isDestroy = true;
        Do("frames 1", "click pauseButton", "frames 6");
        // The game is paused, yet six frames must advance each explosion by 6 / 60 = 0.1 s, so
        // particles run on unscaled time.
        Assert.All(Object.FindObjectsOfType<ParticleSystem>(), explosion => Assert.Equal(6 / 60f, explosion.time, 4));
    }

    [Fact]
    public void ABallTouchingTheSideGroundSwitchesOffThatSidesSlotsUntilItLeaves()
    {
        StartGamePlay();
        Enemy ball = BallAt(525, 8.5f * 150 + Row);
        // The sensor is picked by its trigger field being the ball's bottom-right trigger object.
        C_AvoidSideGround sensor = Object.FindObjectsOfType<C_AvoidSideGround>().Single(s => s.trigger == ball.bottomRight_Trigger);
        Assert.True(sensor.isTouchGround);
        // Moving the edge ball 150 units inwards takes it off the side ground; moving it back must
        // switch both right-hand triggers off again.
        ball.transform.localPosition -= new Vector3(150, 0, 0);
        Frames(1);
        Assert.False(sensor.isTouchGround);
        Assert.True(ball.bottomRight_Trigger.activeSelf && ball.besideRight_Trigger.activeSelf);
        ball.transform.localPosition += new Vector3(150, 0, 0);
        Frames(1);
        Assert.True(sensor.isTouchGround);
        Assert.False(ball.bottomRight_Trigger.activeSelf || ball.besideRight_Trigger.activeSelf);
    }
}
