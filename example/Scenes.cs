/*
 * The scenes Levels and GameDemo, built in code the way the engine would load them from its scene
 * files: objects, components, wired fields, prefabs and blank placeholder art.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The tag is set before parenting and activation, and SetParent with false keeps the child's
    /// own local position, rotation and scale.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform, false);
        // An inactive object gets no Awake or other message until it, and every parent, is active.
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Engine.Prefab marks it as an asset, so it receives no messages and Host's Roots and Find
    /// skip it; the fields that reference it use it as a template.
    /// </summary>
    static GameObject Prefab(string name, bool active = true)
    {
        GameObject g = Make(name, active: active);
        Engine.Prefab(g);
        return g;
    }

    static AudioSource Sound(GameObject g, string clip) => Sound(g, new AudioClip { name = clip });

    static AudioSource Sound(GameObject g, AudioClip clip)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// The kinematic body is added only where asked, for parts that carry a collider but must not
    /// fall under gravity.
    /// </summary>
    static void Collider(GameObject g, bool kinematicBody = false)
    {
        g.AddComponent<Collider>();
        if (kinematicBody) g.AddComponent<Rigidbody>().isKinematic = true;
    }

    static GameObject Camera(Vector3 position)
    {
        // The MainCamera tag is what Camera.main matches, so each scene must have exactly this one
        // camera tagged that way.
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = position;
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>The custom ad panel under the canvas and the Ads object that shows it.</summary>
    static void Ads(GameObject canvas)
    {
        // The custom ad panel starts inactive under the canvas, hidden until the Ads object's
        // AdsManager shows it.
        GameObject customAd = Make("CustomAd", canvas, false);
        customAd.AddComponent<Image>();
        customAd.AddComponent<CustomAds>();
        AdsManager ads = Make("Ads").AddComponent<AdsManager>();
        ads.customAds = customAd;
        ads.customAdList = new List<AdInfo>
        {
            new AdInfo { link = "https://example.com/ad1", gameImage = new Sprite { name = "Ad1" } },
            new AdInfo { link = "https://example.com/ad2", gameImage = new Sprite { name = "Ad2" } },
        };
    }

    public static void Levels()
    {
        Make("GameManager").AddComponent<GameManager>();

        GameObject thok = Prefab("Thok");
        thok.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Thok" };
        GameObject disk = Prefab("Disk");
        // All 18 parts share this one material; reading a renderer's material gives that renderer
        // its own copy, while changing diskMaterial itself recolours every part.
        var diskMaterial = new Material { name = "Disk", color = new Color(1f, 0.8f, 0.2f) };
        for (int i = 0; i < 18; i++)
        {
            GameObject part = Make("Part" + i, disk);
            part.AddComponent<MeshRenderer>().sharedMaterial = diskMaterial;
            Collider(part, true);
            DiskPart diskPart = part.AddComponent<DiskPart>();
            // Part i points at angle i × 20° in the XZ plane: i = 0 gives (1, 0, 0), i = 3 gives
            // (0.5, 0, 0.87), and i = 9 gives about (-1, 0, 0).
            diskPart.dir = new Vector3((float)Math.Cos(i * Math.PI / 9), 0, (float)Math.Sin(i * Math.PI / 9));
            diskPart.thok = thok;
        }
        GameObject levelComplete = Prefab("LevelComplete");
        // The tag is set after Prefab, which takes no tag argument.
        levelComplete.tag = "levelcomplete";
        Collider(levelComplete);
        GameObject ballIcon = Prefab("BallIcon");
        Make("Full", ballIcon);
        GameObject jumpParticle = Prefab("JumpParticle");
        jumpParticle.AddComponent<ParticleSystem>();

        // The camera starts 5 units above the ball's starting height of 201, and LevelEnd sits 51
        // units below the ball, at 150.
        GameObject camera = Camera(new Vector3(0, 206, -10));
        GameObject tower = Make("Tower");
        PoolManager_new pool = tower.AddComponent<PoolManager_new>();
        pool.disk = disk;
        pool.levelCompletionDisk = levelComplete;
        pool.speed = 10;
        Make("Pillar", tower, tag: "piller");
        // The ball starts inactive, so BallController_new gets no Awake until something activates
        // it; UIManager_new holds it in ui.ball.
        GameObject ball = Make("ball", active: false, tag: "ball");
        ball.transform.position = new Vector3(0, 201, -2);
        GameObject levelEnd = Make("LevelEnd", tag: "levelEnd");
        levelEnd.transform.position = new Vector3(0, 150, 0);
        Collider(levelEnd);

        GameObject canvas = Make("Canvas");
        UIManager_new ui = canvas.AddComponent<UIManager_new>();
        ui.mainMenu = Make("MainMenu", canvas);
        ui.levelTextMainMenu = ui.mainMenu.AddComponent<Text>();
        // Of the menus only MainMenu starts active; the load, failed, completion and HUD panels
        // start hidden.
        ui.levelLoad = Make("LevelLoad", canvas, false);
        ui.levelLoadText = ui.levelLoad.AddComponent<Text>();
        ui.circleLevelLoad = ui.levelLoad.AddComponent<Image>();
        ui.levelFailed = Make("LevelFailed", canvas, false);
        ui.levelFailedText = ui.levelFailed.AddComponent<Text>();
        ui.circleLevelfailed = ui.levelFailed.AddComponent<Image>();
        ui.levelCompletion = Make("LevelCompletion", canvas, false);
        ui.levelCompletionText = ui.levelCompletion.AddComponent<Text>();
        ui.circleLevelCompletion = ui.levelCompletion.AddComponent<Image>();
        ui.hudMenu = Make("HUD", canvas, false);
        ui.ball = ball;

        ball.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Ball" };
        BallController_new controller = ball.AddComponent<BallController_new>();
        controller.rg = ball.AddComponent<Rigidbody>();
        controller.gravityValue = 30;
        // The jump count Text sits on the HUD object itself, while the Balls container and the
        // other Text are its children.
        controller.jumpsCount = ui.hudMenu.AddComponent<Text>();
        controller.ballImage = ballIcon;
        controller.ballContainer = Make("Balls", ui.hudMenu);
        controller.text = Make("Text", ui.hudMenu).AddComponent<Text>();
        controller.ballBounce = new AudioClip { name = "ballBounce" };
        // Only the wrong-jump clip is given a length, 0.5; the bounce clip keeps the default of 0.
        controller.ballWrongJumpSound = new AudioClip { name = "ballWrongJump", length = 0.5f };
        // Two sources on the ball: one preloaded with the bounce clip and a separate one for the
        // fall sound.
        controller.balAudioSource = Sound(ball, controller.ballBounce);
        controller.fallSound = Sound(ball, "fall");
        controller.jumpParticle = jumpParticle;
        controller.confatti = Make("Confetti", ball).AddComponent<ParticleSystem>();
        controller.confatti2 = Make("Confetti2", ball).AddComponent<ParticleSystem>();

        CameraFollwer follower = camera.AddComponent<CameraFollwer>();
        // A disabled follower still gets Awake but no OnEnable, Start or Update until it is
        // enabled.
        follower.enabled = false;
        follower.player = ball.transform;
        // Ads is added last, so CustomAd follows HUD as the canvas's last child.
        Ads(canvas);
    }

    public static void GameDemo()
    {
        Make("GameManager").AddComponent<GameManager>();
        Camera(new Vector3(0, 8, -14)).AddComponent<PlaceObjectOnMousePostion>();

        var ballMaterial = new Material { name = "Ball" };
        var diskMaterial = new Material { name = "Disk" };
        var killerMaterial = new Material { name = "Killer" };
        var diskTypes = new List<GameObject>();
        foreach (string name in new[] { "Disk1", "Disk2" })
        {
            // Both disk types are inactive prefabs; PoolManager receives them through
            // diskTypesList.
            GameObject disk = Prefab(name, false);
            disk.tag = "disk";
            disk.AddComponent<PassThroughHollowPoint>();
            for (int i = 0; i < 4; i++)
            {
                GameObject piece = Make("Piece" + i, disk);
                piece.AddComponent<MeshRenderer>().sharedMaterial = diskMaterial;
                Collider(piece, true);
                // Pieces alternate direction: pieces 0 and 2 get (1, 0, 0), pieces 1 and 3 get
                // (-1, 0, 0).
                piece.AddComponent<breakingEffect>().vector = new Vector3(i % 2 == 0 ? 1 : -1, 0, 0);
            }
            GameObject killer = Make("Killer", disk);
            killer.AddComponent<MeshRenderer>().sharedMaterial = killerMaterial;
            Collider(killer);
            RotateKiller rotate = killer.AddComponent<RotateKiller>();
            rotate.max = 360;
            // Only Disk2's killer is set to tween.
            rotate.isTweening = name == "Disk2";
            // The sensor has a collider but no rigidbody.
            Collider(Make("Sensor", disk, tag: "sensor"));
            diskTypes.Add(disk);
        }

        GameObject helix = Make("Helix");
        // The helix's height is the negative of the pool's startingPoint, set below.
        helix.transform.position = new Vector3(0, -4595, 0);
        helix.AddComponent<helixController>().speed = 10;
        PoolManager pool = helix.AddComponent<PoolManager>();
        pool.startingPoint = 4595;
        pool.diffBwHollow = 4;
        pool.diskTypesList = diskTypes;
        // The pool holds the very materials the ball, pieces and killers render with, so a colour
        // set on them changes every renderer that shares them.
        pool.ballMaterial = ballMaterial;
        pool.disk = diskMaterial;
        pool.killer = killerMaterial;
        // Each colour list has three entries.
        pool.ballColorList = new List<Color> { new Color(1, 1, 1), new Color(1, 0.9f, 0.2f), new Color(0.2f, 0.8f, 1) };
        pool.DiskColorList = new List<Color> { new Color(0.2f, 0.6f, 1), new Color(0.3f, 0.9f, 0.4f), new Color(1, 0.5f, 0.2f) };
        pool.killerColorList = new List<Color> { new Color(1, 0.2f, 0.2f), new Color(0.5f, 0.1f, 0.6f), new Color(0.1f, 0.1f, 0.1f) };

        // Unlike in Levels, this ball starts active.
        GameObject ball = Make("ball");
        ball.transform.position = new Vector3(0, 3.78f, -2.099f);
        pool.ball = ball.transform;
        ball.AddComponent<MeshRenderer>().sharedMaterial = ballMaterial;
        ball.AddComponent<Rigidbody>();
        BallController controller = ball.AddComponent<BallController>();
        controller.forceAmount = 6;
        controller.gravityValue = 20;
        controller.ballSound = Sound(ball, "score");
        controller.bounce = Sound(ball, "bounce");
        controller.tileBreakSound = Sound(ball, "tileBreak");
        controller.gameEndSound = Sound(ball, "gameEnd");
        controller.particle = Make("Particle", ball).AddComponent<ParticleSystem>();

        GameObject canvas = Make("Canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        controller.uiManager = ui;
        ui.score = Make("Score", canvas).AddComponent<Text>();
        ui.bestPanel = Make("BestPanel", canvas);
        ui.bestscore = ui.bestPanel.AddComponent<Text>();
        // The lose panel starts hidden.
        ui.losePannel = Make("LosePanel", canvas, false);
        Ads(canvas);
        // This scene has both the Ads object made by Ads and a separate AdManager object.
        Make("AdManager").AddComponent<AdManager>();
    }
}
