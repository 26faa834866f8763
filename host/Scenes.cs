/*
 * Builds each scene in code when the Engine loads it by name: Register pairs the four names with
 * builder methods, fills the sprite-animation atlas with frame names and registers a deathSprite
 * prefab. Every builder starts from a scaled root, adds the game's scripts and creates children
 * named and nested as those scripts look them up. Small helpers each place a new object in its
 * parent's local pixel space and add one kind of widget, and hidden panels and faces start
 * inactive.
 */
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds the scenes from the objects that the scripts look up. A scene's root stands for
    /// NGUI's UIRoot, scaled 2 / Screen.height, so local places are pixels of a 1920-high screen.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // Logo is also the scene Program loads when no argument is given.
            Engine.RegisterScene("Logo", BuildLogo);
            Engine.RegisterScene("Menu", BuildMenu);
            Engine.RegisterScene("Game", BuildGame);
            Engine.RegisterScene("Guide", BuildGuide);

            // Placeholder frames in the atlas's place.
            UISpriteAnimation.atlas.Clear();
            // Each prefix gets ten names ending 00 to 09; UISpriteAnimation.Play takes the names
            // that start with its prefix in ordinal order, and the longer spike prefix does not
            // start with the shorter one, so each animation gets only its own ten frames.
            for (int i = 0; i < 10; i++) UISpriteAnimation.atlas.AddRange(new[] { "突刺_0" + i, "大突刺_0" + i, "wall_0" + i });

            var deathSprite = new GameObject("deathSprite");
            deathSprite.AddComponent<UISprite>().spriteName = "death";
            deathSprite.AddComponent<DeathSprite>();
            Engine.RegisterPrefab("deathSprite", deathSprite);
        }

        static void BuildLogo()
        {
            var root = Root("Logo");
            root.AddComponent<CompanyLogo>();
            root.AddComponent<ExitGame>();
            root.AddComponent<DoOnce>();
            MakeCamera(root);
            var bg = Background(root);
            var logo = Make("gameLogo", bg, 0, 300).AddComponent<UI2DSprite>();
            logo.width = 1440;
            logo.height = 400;
        }

        static void BuildMenu()
        {
            var root = Root("Menu");
            root.AddComponent<ExitGame>();
            root.AddComponent<Menu>();
            MakeCamera(root);
            Background(root);

            var btnBar = Make("btnBar", root, 0, -300);
            string[] buttons = { "battleBtn", "shopBtn", "ruleBtn", "shareBtn", "setBtn", "specialPriceBtn" };
            // Buttons sit 100 pixels apart below btnBar, which is 300 below centre: battleBtn ends
            // at y -300 and specialPriceBtn at y -800 in root space.
            for (int i = 0; i < buttons.Length; i++) Button(buttons[i], btnBar, 0, -100 * i);

            var shopFace = Panel("shopFace", root);
            shopFace.AddComponent<ShopFace>();
            // ShopFace.Awake finds goldLabel with transform.Find, so it must stay a direct child
            // of shopFace.
            Label("goldLabel", shopFace, "");

            // The rule page is seen through a viewport camera that fits the rect between its corners.
            var rule = Panel("rule", root);
            Label("page", rule, "Drift, steer by dragging, and stab the others with your spikes.");
            // The viewport camera hangs from the root rather than from rule, so it stays active
            // while the panel is hidden; its corners are children of rule and move with it,
            // framing 800 by 1400 pixels around the panel's centre.
            var viewport = Make("ruleCamera", root);
            viewport.AddComponent<Camera>();
            var uiViewport = viewport.AddComponent<UIViewport>();
            uiViewport.topLeft = Make("topLeft", rule, -400, 700).transform;
            uiViewport.bottomRight = Make("bottomRight", rule, 400, -700).transform;

            Panel("setFace", root);

            var inputNameFace = Make("inputNameFace", root);
            inputNameFace.AddComponent<InputNameFace>();
            Button("randomNameBtn", inputNameFace, -200, -100);
            Button("confirmBtn", inputNameFace, 200, -100);
            Make("nameLabel", inputNameFace).AddComponent<UIInput>();
        }

        static void BuildGame()
        {
            var root = Root("Game");
            root.AddComponent<ReadData>();
            root.AddComponent<AudioSource>();
            root.AddComponent<GameWait>();
            root.AddComponent<ExitGame>();

            // Fighter tags every fighter Player; the npcs are retagged below, so only this one
            // keeps the tag that show reports.
            var player = Fighter("Player", root, 0, 0);
            player.AddComponent<AudioSource>();
            player.AddComponent<RewardSystem>();
            player.AddComponent<PlayerController>();

            // Seven spots in a ring 400 to 450 pixels from the centre, each inside the 650-pixel
            // half size of the walls built at the end.
            int[,] places = { { -400, 400 }, { 0, 450 }, { 400, 400 }, { 450, 0 }, { 400, -400 }, { 0, -450 }, { -400, -400 } };
            for (int i = 0; i < 7; i++)
            {
                var npc = Fighter("npc_" + i, root, places[i, 0], places[i, 1]);
                npc.tag = "npc";
                npc.AddComponent<RewardSystem>();
                npc.AddComponent<NpcAI>();
                // The reach in which the npc aims.
                var reach = npc.transform.Find("bodySprite").gameObject.AddComponent<CircleCollider2D>();
                reach.isTrigger = true;
                reach.radius = 200;
                Sprite("rebirth", npc, "rebirth").gameObject.SetActive(false);
            }

            var camera = MakeCamera(root);
            camera.AddComponent<CameraFollow>();
            camera.AddComponent<GameFace>();
            KillBanner(camera);
            Button("pauseBtn", camera, 450, 880);
            // pauseFace and accountFace start inactive; each has its own backBtn, told apart by
            // path, such as Game/Camera/pauseFace/backBtn.
            var pauseFace = Make("pauseFace", camera, 0, 0, false);
            Button("startBtn", pauseFace, 0, 100);
            Button("backBtn", pauseFace, 0, -100);

            var accountFace = Make("accountFace", camera, 0, 0, false);
            accountFace.AddComponent<AccountFace>();
            Button("backBtn", accountFace, -200, -400);
            Button("playBtn", accountFace, 0, -400);
            Button("shareBtn", accountFace, 200, -400);
            Label("nameLabel", accountFace, "", 0, 300);
            Label("timerLabel", accountFace, "", 0, 200);
            Label("goldLabel", accountFace, "", 0, 100);
            Sprite("medalSprite", accountFace, "");

            var billboard = Make("Billboard", camera, -350, 850);
            billboard.AddComponent<Billboard>();
            for (int i = 0; i < 3; i++)
            {
                // Each rank label shows its place, 1 to 3, 50 pixels below the previous one, with
                // its name and timer children 60 and 300 pixels to its right.
                var rank = Label("rank_" + i, billboard, (i + 1).ToString(), 0, -50 * i).gameObject;
                rank.AddComponent<Rank>();
                Label("name", rank, "", 60);
                Label("timer", rank, "", 300);
            }

            var controllerArea = Make("controllerArea", camera);
            controllerArea.AddComponent<UIEventListener>();
            controllerArea.AddComponent<ControllerArea>();
            Sprite("touchSprite", controllerArea, "touch").enabled = false;

            Walls(root, 650, 650);
        }

        static void BuildGuide()
        {
            var root = Root("Guide");
            root.AddComponent<ExitGame>();

            // The tutorial player is built by hand rather than with Fighter: an 80-pixel trigger
            // circle sits on the player itself, and the spikes hang from bodySprite instead of
            // from the player.
            var player = Make("Player", root, 0, 0);
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>();
            var viewCircle = player.AddComponent<CircleCollider2D>();
            viewCircle.isTrigger = true;
            viewCircle.radius = 80;
            player.AddComponent<AudioSource>();
            player.AddComponent<Guide_RewardSystem>();
            player.AddComponent<Guide_Player>();
            var body = Sprite("bodySprite", player, "role_0_skin_0").gameObject;
            body.AddComponent<CircleCollider2D>().radius = 40;
            for (int i = 0; i < 3; i++)
            {
                var weaponPoint = Spike("weaponPoint_" + i, body);
                weaponPoint.AddComponent<Guide_AttackScope>();
                weaponPoint.GetComponent<BoxCollider2D>().enabled = false;
                weaponPoint.GetComponent<UISprite>().enabled = i == 0;
            }
            Label("nameLabel", player, "", 0, 70);

            // Placed so that the tutorial can be finished by taps alone.
            int[,] places = { { -154, -2 }, { -173, 120 }, { -254, 254 } };
            for (int i = 0; i < 3; i++)
            {
                // These npcs have no Rigidbody2D, so in the Physics2D here two of them, or one and
                // a wall, share the null body and are never checked against each other; only the
                // player's colliders meet them.
                var npc = Sprite("npc_" + i, root, "role_0_skin_" + (i + 1), places[i, 0], places[i, 1]).gameObject;
                npc.tag = "npc";
                npc.AddComponent<CircleCollider2D>().radius = 40;
                npc.AddComponent<Guide_Npc>();
            }

            var camera = MakeCamera(root);
            camera.AddComponent<Guide_Face>();
            Sprite("mark", camera, "mark").enabled = false;
            var hand = Sprite("hand", camera, "hand").gameObject;
            hand.AddComponent<TweenPosition>();
            hand.SetActive(false);
            KillBanner(camera);
            Button("backBtn", camera, -290, 500);
            Label("Label", camera, "Tap anywhere to attack", 0, -300).gameObject.SetActive(false);
            var operate = Make("operate", camera);
            operate.AddComponent<UIEventListener>();
            operate.AddComponent<Guide_Operate>();
            Sprite("touchSprite", operate, "touch").enabled = false;

            Walls(root, 500, 850);
        }

        static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
        {
            var go = new GameObject(name);
            // Passing false keeps the local values as set, and a null parent leaves the object as
            // a root.
            go.transform.SetParent(parent?.transform, false);
            go.transform.localPosition = new Vector3(x, y);
            go.SetActive(active);
            return go;
        }

        static GameObject Root(string name)
        {
            var root = Make(name, null);
            // With a 1080-high screen the scale is 2 / 1080, so a child at local y 540 lands at
            // world y 1; Show multiplies back to pixels.
            root.transform.localScale = Vector3.one * (2f / Screen.height);
            root.AddComponent<UIRoot>();
            return root;
        }

        static GameObject MakeCamera(GameObject root)
        {
            var camera = Make("Camera", root);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            return camera;
        }

        static GameObject Background(GameObject root)
        {
            var bg = Make("bg", root);
            bg.AddComponent<FillScreen>();
            var bgSprite = Make("BgSprite", bg).AddComponent<UI2DSprite>();
            bgSprite.width = 1440;
            bgSprite.height = 1920;
            return bg;
        }

        static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0)
        {
            var label = Make(name, parent, x, y).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
        {
            var sprite = Make(name, parent, x, y).AddComponent<UISprite>();
            sprite.spriteName = spriteName;
            return sprite;
        }

        static void Button(string name, GameObject parent, float x, float y)
        {
            var button = Sprite(name, parent, name, x, y).gameObject;
            button.AddComponent<UIButton>();
            button.AddComponent<UIPlaySound>();
        }

        /// <summary>A hidden panel that slides in from below.</summary>
        static GameObject Panel(string name, GameObject root)
        {
            var panel = Sprite(name, root, name, 0, -1920).gameObject;
            // from is read after Sprite has placed the panel at -1920, and to keeps its default of
            // zero, so PlayForward slides the panel to its parent's centre and PlayReverse back
            // down.
            panel.AddComponent<TweenPosition>().from = panel.transform.localPosition;
            panel.SetActive(false);
            return panel;
        }

        static void KillBanner(GameObject camera)
        {
            var serialKillLabel = Label("serialKillLabel", camera, "", 0, 500);
            serialKillLabel.alpha = 0;
            serialKillLabel.gameObject.AddComponent<TweenAlpha>();
        }

        /// <summary>Drawn as the editor leaves it: the normal thrust, a 25 x 50 box at offset 0,31.</summary>
        static GameObject Spike(string name, GameObject fighter)
        {
            // The spike starts 63 pixels ahead on the first normal-thrust frame, the same place
            // and frame that RewardSystem.Init restores.
            var weaponPoint = Sprite(name, fighter, "突刺_00", 0, 63).gameObject;
            weaponPoint.AddComponent<UISpriteAnimation>().namePrefix = "突刺_";
            var box = weaponPoint.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(25, 50);
            box.offset = new Vector2(0, 31);
            return weaponPoint;
        }

        static GameObject Fighter(string name, GameObject root, float x, float y)
        {
            var fighter = Make(name, root, x, y);
            fighter.tag = "Player";
            // The body on the fighter is the one Rigidbody2D its spikes' boxes resolve to; the
            // Physics2D here skips pairs with the same body, so a fighter never hits itself.
            fighter.AddComponent<Rigidbody2D>();
            fighter.AddComponent<CircleCollider2D>().radius = 40;
            Sprite("bodySprite", fighter, "role_0_skin_0");
            Label("nameLabel", fighter, "", 0, 70);
            // RewardSystem.Awake finds weaponPoint_0 to weaponPoint_2 as direct children, so they
            // are made on the fighter itself.
            for (int i = 0; i < 3; i++) Spike("weaponPoint_" + i, fighter).AddComponent<AttackScope>();
            return fighter;
        }

        /// <summary>Four wall blocks around an arena of the given half size.</summary>
        static void Walls(GameObject root, float halfWidth, float halfHeight)
        {
            // Each wall is 100 thick, centred 50 outside the edge, and its long side is 200 longer
            // than the arena so the corners overlap: with half size 650 the left wall sits at x
            // -700, 100 by 1500, from y -750 to 750.
            Wall(root, Cube.Dir.LEFT, -halfWidth - 50, 0, 100, 2 * halfHeight + 200);
            Wall(root, Cube.Dir.RIGHT, halfWidth + 50, 0, 100, 2 * halfHeight + 200);
            Wall(root, Cube.Dir.UP, 0, halfHeight + 50, 2 * halfWidth + 200, 100);
            Wall(root, Cube.Dir.DOWN, 0, -halfHeight - 50, 2 * halfWidth + 200, 100);
        }

        static void Wall(GameObject root, Cube.Dir dir, float x, float y, float width, float height)
        {
            var wall = Sprite("wall_" + dir, root, "wall_00", x, y).gameObject;
            wall.tag = "wall";
            wall.AddComponent<UISpriteAnimation>().namePrefix = "wall_";
            // Walls have no Rigidbody2D, and the Physics2D here never pairs two boxes, so a wall
            // meets only circle colliders, and only those on a body.
            wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
            wall.AddComponent<Cube>().dir = dir;
        }
    }
}
