// Does Unity's part for one scene, since there is no Unity here: builds the scene's objects from the
// game's classes, wired as the scene wires them, lays a short course and runs frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    public static CameraFollowController Camera;
    public static scroll Background;
    public static GameObject FinishLine;

    static List<GameObject> scene = new List<GameObject>();

    // A loaded scene sets each object's fields before its Awake: the object stays inactive until
    // Build has wired them all.
    static T Make<T>(string name) where T : Component
    {
        T component = Model<T>(name);
        scene.Add(component.gameObject);
        return component;
    }

    // A pool's model (a prefab) stays inactive.
    static T Model<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    public static void Build(Challenges2 challenge)
    {
        var game = Make<GameController>("GameController");
        game.snakeSkins = new[] { new Sprite(), new Sprite(), new Sprite() };
        game.challengeToPlay = challenge;
        game.travelText = Label("Meters");
        game.outcomeText = Label("Outcome");
        Make<ScoreManager>("ScoreManager").scoreText = Label("Score");
        Make<BallManager>("BallManager");
        Make<BallMovementManager>("BallMovementManager");
        Make<InterAds>("InterAds");
        Make<revideoads>("revideoads");
        Transform spawn = new GameObject("Spawn").transform;

        Ball ball = Model<Ball>("Ball");
        ball.gameObject.tag = "Ball";
        ball.movementController = ball.gameObject.AddComponent<BallMovement>();
        ball.sphereCollider = ball.gameObject.AddComponent<SphereCollider>();
        ball.gameObject.AddComponent<Image>();
        var balls = Make<BallFactory>("BallFactory");
        balls.model = ball;
        balls.inSpawnObj = spawn;
        balls.gameObject.AddComponent<AudioSource>();

        Block block = Model<Block>("Block");
        block.boxCollider = block.gameObject.AddComponent<BoxCollider>();
        block.gameObject.AddComponent<Image>();
        block.valueTextComponent = block.gameObject.AddComponent<Text>();
        var blocks = Make<BlockFactory>("BlockFactory");
        blocks.model = block;
        blocks.inSpawnObj = spawn;
        blocks.blockSprite = new List<Sprite> { new Sprite(), new Sprite() };

        var fxs = Make<BallFxFactory>("BallFxFactory");
        fxs.model = Model<BallFx>("BallFx");
        fxs.blockFxsRoot = spawn;
        fxs.gameObject.AddComponent<AudioSource>();

        Bar bar = Model<Bar>("Bar");
        bar.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 2, 1);
        var bars = Make<BarFactory>("BarFactory");
        bars.model = bar;
        bars.inSpawnObj = spawn;

        BallItem item = Model<BallItem>("BallItem");
        item.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        var items = Make<BallItemFactory>("BallItemFactory");
        items.model = item;
        items.inSpawnObj = spawn;

        // The camera's Start reads the snake's head, so the snake comes first.
        var snake = Make<BallSnake>("BallSnake");
        snake.valueTextComponent = Label("Balls");
        snake.audi = snake.gameObject.AddComponent<AudioSource>();
        Camera = Make<CameraFollowController>("Camera");
        Camera.transform.position = new Vector3(0, 4, -10);
        Background = Make<scroll>("Background");
        Background.speed = 0.1f;
        Background.gameObject.AddComponent<Renderer>();
        BoxCollider line = Make<BoxCollider>("FinishLine");
        line.isTrigger = true;
        line.size = new Vector3(20, 1, 1);
        FinishLine = line.gameObject;
        FinishLine.tag = "FinishLine";
        FinishLine.transform.position = new Vector3(0, 16, 0);

        foreach (GameObject go in scene) go.SetActive(true);
        scene.Clear();
    }

    // Lays the course as a level spawner would: a ball item, a row of blocks and a bar beside the lanes.
    public static void LayCourse()
    {
        BallItem item = BallItemFactory.Instance.CreateBallItem();
        item.transform.position = new Vector3(0, 3, 0);
        item.ballCount = 5;
        int[] values = { 2, 6, 30, 4, 1 };
        for (int i = 0; i < values.Length; ++i)
        {
            Block block = BlockFactory.Instance.CreateBlock();
            block.transform.position = new Vector3(i - 2, 8, 0);
            block.Value = values[i];
        }
        BarFactory.Instance.CreateBar().transform.position = new Vector3(1.5f, 6, 0);
    }

    // Arguments: [challenge type, target number] [Horizontal axis].
    public static void Main(string[] args)
    {
        Challenges2 challenge = null;
        int next = 0;
        if (args.Length > 1 && Enum.TryParse(args[0], out Challenges2.ChallengeType type))
        {
            int target = int.Parse(args[1]);
            challenge = new Challenges2 { challengeTyp = type, snakeTargetSize = target, blockDestroyQtyTarget = target, targetTravelInMeters = target };
            next = 2;
        }
        Input.SetAxis("Horizontal", args.Length > next ? float.Parse(args[next]) : 0);
        Build(challenge);
        LayCourse();

        float end = 20;
        for (int steps = 1; Time.time < end; ++steps)
        {
            Host.Step();
            if (GameController.Instance.gameOver) end = Math.Min(end, Time.time + 1);
            if (steps % 25 == 0)
            {
                Vector3 head = BallManager.Instance.MainBall.transform.position;
                Console.WriteLine($"{Time.time:F1} s  head ({head.x:F2}, {head.y:F2})  balls {BallSnake.Instance.BallCount}  score {ScoreManager.Instance.Score}  meters {GameController.Instance.travelledInMeters}");
            }
        }
        if (BallSnake.Instance.BallCount == 0) revideoads.instance.showrevedio();
        Console.WriteLine($"{GameController.Instance.outcomeText.text}  score {ScoreManager.Instance.Score}  best {PlayerPrefs.GetInt("BestScore")}");
    }
}
