using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Challenges2.ChallengeType;

// The stand-in's world is one static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static void Start(Challenges2 challenge = null, float axis = 0)
    {
        Host.Unload();
        Input.SetAxis("Horizontal", axis);
        Example.Build(challenge);
        Host.Step();
    }

    static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Host.Step();
    }

    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++) Host.Step();
        Assert.True(done());
    }

    static T Private<T>(Type type, object obj, string field) => (T)type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);

    static Ball Head => BallSnake.Instance.MainBall;
    static int Score => ScoreManager.Instance.Score;
    static GameController Game => GameController.Instance;

    static Block Block(float x, float y, int value)
    {
        Block block = BlockFactory.Instance.CreateBlock();
        block.transform.position = new Vector3(x, y, 0);
        block.Value = value;
        return block;
    }

    static BallItem Item(float y, int ballCount)
    {
        BallItem item = BallItemFactory.Instance.CreateBallItem();
        item.transform.position = new Vector3(0, y, 0);
        item.ballCount = ballCount;
        return item;
    }

    static StringWriter Output()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }

    [Fact]
    public void ARoundStartsWithTheSnakeFromThePool()
    {
        PlayerPrefs.SetInt("SkinSelected", 2);
        Start();
        var balls = Private<List<Ball>>(typeof(BallSnake), BallSnake.Instance, "balls");
        Assert.Equal(BallSnake.Instance.startBallCount, balls.Distinct().Count(b => b.gameObject.activeSelf));
        Assert.Same(Head, BallManager.Instance.MainBall);
        Assert.Equal("4", BallSnake.Instance.valueTextComponent.text);
        Assert.All(balls, b => Assert.Same(Game.snakeSkins[2], b.GetComponent<Image>().sprite));
    }

    [Fact]
    public void TheHeadClimbsAndSteersAndTheBallsFollowOnItsTrail()
    {
        Start(axis: 0.5f);
        Vector3 start = Head.transform.position;
        Run(2);
        BallMovement movement = Head.movementController;
        Assert.Equal(start.y + 2 * movement.speed, Head.transform.position.y, 2);
        Assert.Equal(start.x + 2 * 0.5f * movement.sideSpeed, Head.transform.position.x, 2);
        var balls = Private<List<Ball>>(typeof(BallSnake), BallSnake.Instance, "balls");
        for (int i = 1; i < balls.Count; i++)
        {
            Vector3 p = balls[i].transform.position;
            Assert.Equal(BallSnake.Instance.spacing, (balls[i - 1].transform.position - p).magnitude, 2);
            Assert.Equal(p.y * 0.5f * movement.sideSpeed / movement.speed, p.x, 2);
        }
    }

    [Fact]
    public void EachHitFromBelowScoresSpendsTheHeadAndWearsTheBlockDown()
    {
        Start(axis: 0.3f);
        BallMovementManager.Instance.currentDelayBetweenHits = 0.5f;
        Block block = Block(0.5f, 3, 3);
        Ball head = Head;
        RunUntil(() => Score == 1);
        Assert.False(head.gameObject.activeSelf);
        Assert.Equal(head.transform.position.x, Head.transform.position.x);
        BallFx fx = Private<List<BallFx>>(typeof(Pool<BallFx>), BallFxFactory.Instance, "instances").Single(f => f.gameObject.activeSelf);
        Assert.Equal(0, (fx.transform.position - head.transform.position).magnitude);
        Assert.Equal(4, BallSnake.Instance.BallCount);
        Assert.Equal("2", block.valueTextComponent.text);

        float last = Time.time;
        for (int i = 0; i < 500 && block.gameObject.activeSelf; i++)
        {
            int score = Score;
            Host.Step();
            if (Score == score) continue;
            Assert.True(Time.time - last >= 0.5f - 1e-3f);
            last = Time.time;
        }
        Assert.False(block.gameObject.activeSelf);
        Assert.Equal(3, Score);
        Assert.Equal(0, block.Value);
    }

    [Fact]
    public void ASideContactDoesNotHit()
    {
        // The head passes the block's lower corner closer to its side than to its bottom.
        Start();
        Block(0.95f, 3, 100);
        Run(1.5f);
        Assert.Equal(0, Score);
        Assert.True(Head.transform.position.x < 0);
    }

    [Fact]
    public void ABallItemGrowsTheSnake()
    {
        Start();
        BallItem item = Item(2, 3);
        Run(1);
        Assert.Equal(8, BallSnake.Instance.BallCount);
        Assert.False(item.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(3, 5)]
    [InlineData(100, 100)]
    public void APlainRoundLostStoresABetterScoreAndEndsASecondLater(int best, int stored)
    {
        PlayerPrefs.SetInt("BestScore", best);
        Start();
        Block(0, 2, 100);
        StringWriter output = Output();
        RunUntil(() => BallSnake.Instance.BallCount == 0);
        Assert.Equal(5, Score);
        Assert.Equal(stored, PlayerPrefs.GetInt("BestScore"));
        Run(0.9f);
        Assert.False(Game.gameOver);
        Run(0.2f);
        Assert.Equal("Game over", Game.outcomeText.text);
        Assert.Contains("InterstitialAd", output.ToString());
    }

    [Fact]
    public void ClassicCountsOnlyBlocksWorthEnoughAtTheirFirstHit()
    {
        Start(new Challenges2 { challengeTyp = Classic, blockNumToDestroy = 2, blockDestroyQtyTarget = 1 });
        Block(0, 2, 1);
        Block(0, 5, 2);
        RunUntil(() => Score == 1);
        Run(0.5f);
        Assert.False(Game.gameOver);
        RunUntil(() => Game.gameOver);
        Assert.Equal(3, Score);
        Assert.Equal("Challenge complete", Game.outcomeText.text);
    }

    [Fact]
    public void IncreaseSnakeSizeWinsAtTheTargetSize()
    {
        Start(new Challenges2 { challengeTyp = IncreaseSnakeSize, snakeTargetSize = 7 });
        Item(2, 2);
        Assert.False(Game.gameOver);
        RunUntil(() => Game.gameOver);
        Assert.Equal(7, BallSnake.Instance.BallCount);
        Assert.Equal("Challenge complete", Game.outcomeText.text);
    }

    [Theory]
    [InlineData(DieWithBalls, "Challenge complete")]
    [InlineData(SurviveWithBalls, "Challenge failed")]
    public void DyingEndsAChallenge(Challenges2.ChallengeType type, string outcome)
    {
        Start(new Challenges2 { challengeTyp = type });
        Block(0, 2, 100);
        RunUntil(() => Game.gameOver);
        Assert.Equal(0, BallSnake.Instance.BallCount);
        Assert.Equal(outcome, Game.outcomeText.text);
    }

    [Fact]
    public void TravelMeterWinsAtTheTargetAndAHitPausesItForASecond()
    {
        Start(new Challenges2 { challengeTyp = TravelMeter, targetTravelInMeters = 8 });
        Block(0, 2, 1);
        RunUntil(() => Score == 1);
        int meters = Game.travelledInMeters;
        Run(0.9f);
        Assert.Equal(meters, Game.travelledInMeters);
        RunUntil(() => Game.gameOver);
        Assert.Equal(8, Game.travelledInMeters);
        Assert.Equal("Challenge complete", Game.outcomeText.text);
    }

    [Fact]
    public void TheFinishLineEndsAChallengeRoundButNotAPlainOne()
    {
        Start(new Challenges2 { challengeTyp = ScorePoints });
        Example.FinishLine.transform.position = new Vector3(0, 2, 0);
        Run(1);
        Assert.True(Game.gameOver);
        Start();
        Example.FinishLine.transform.position = new Vector3(0, 2, 0);
        Run(1);
        Assert.False(Game.gameOver);
    }

    [Fact]
    public void TheCameraFollowsTheHeadKeepingItsOffset()
    {
        Start();
        float offset = Example.Camera.transform.position.y;
        Block(0, 3, 100);
        Run(1);
        Assert.True(Example.Camera.transform.position.y > offset + 1);
        Run(3);
        Assert.Equal(Head.transform.position.y + offset, Example.Camera.transform.position.y, 2);
    }

    [Fact]
    public void PoolsReuseHandedBackInstancesAndKeepOneFactoryOfAKind()
    {
        Start();
        BallItem item = Item(50, 1);
        item.DestroyPoolInstance();
        Assert.Same(item, Item(50, 1));
        var blocks = Enumerable.Range(0, 12).Select(i => Block(i * 2, 50, 1)).ToList();
        Assert.Equal(12, blocks.Distinct().Count());
        Assert.All(blocks, b => Assert.Contains(b.GetComponent<Image>().sprite, BlockFactory.Instance.blockSprite));

        BlockFactory first = BlockFactory.Instance;
        var second = new GameObject("BlockFactory").AddComponent<BlockFactory>();
        Assert.True(second == null);
        Assert.Same(first, BlockFactory.Instance);
    }

    [Fact]
    public void EachAdLoadsWhenItsComponentStartsAndShowsOncePerLoad()
    {
        Start();
        StringWriter output = Output();
        InterAds.instace.ShowInterstitial();
        InterAds.instace.ShowInterstitial();
        revideoads.instance.showrevedio();
        revideoads.instance.showrevedio();
        string[] lines = output.ToString().Split('\n');
        Assert.Single(lines, l => l.Contains("InterstitialAd"));
        Assert.Single(lines, l => l.Contains("RewardBasedVideoAd"));
    }

    [Fact]
    public void TheBackgroundScrollsWithGameTime()
    {
        Start();
        Run(1);
        float time = Time.time - Time.deltaTime;
        Assert.Equal(time * Example.Background.speed, Example.Background.GetComponent<Renderer>().material.mainTextureOffset.y, 4);
    }
}
