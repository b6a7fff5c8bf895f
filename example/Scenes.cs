// The host's part: builds the scenes Title, Charui and v in code, with values that make a playable
// run. Placeholder art: the building is a blank 4 by 6 quad, pivot at its bottom centre.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This is the Engine.build callback: Engine.Load empties the object list and then calls it.
    /// Every GameObject made here adds itself to Engine.objects, which makes it part of the scene.
    /// An unknown name builds an empty scene.
    /// </summary>
    public static void Build(string name)
    {
        if (name == "Title")
        {
            // The MenuController methods become button actions; Press invokes them by button name.
            var menu = new GameObject("menu").AddComponent<MenuController>();
            Button("play", menu.StartGame);
            Button("chars", menu.CharSel);
        }
        else if (name == "Charui")
        {
            var selector = new GameObject("selector").AddComponent<CharacterSelector>();
            var puntos = new GameObject("puntos").AddComponent<Puntos>();
            puntos.k = puntos.gameObject.AddComponent<Text>();
            puntos.notenough = Sound(puntos.gameObject, "notenough");
            Button("pick 0", () => selector.ChooseCharacter(0));
            // Each pick saves the choice and then runs a different Puntos check on the same index;
            // pick 0 runs none. The tests expect pick 2 to be refused at a Top of 300 (text "llega
            // a 450 metros", sound notenough) while pick 1 is accepted.
            Button("pick 1", () => { selector.ChooseCharacter(1); puntos.PointsValipresi(1); });
            Button("pick 2", () => { selector.ChooseCharacter(2); puntos.PointsValidator(2); });
            Button("pick 3", () => { selector.ChooseCharacter(3); puntos.PointsValibache(3); });
            // Charui gets its own MenuController, so its "play" button can start the game.
            Button("play", new GameObject("menu").AddComponent<MenuController>().StartGame);
        }
        else if (name == "v")
        {
            var score = new GameObject("score").AddComponent<ScoreManager>();
            score.scoreText = score.gameObject.AddComponent<Text>();
            score.highscoreText = new GameObject("top").AddComponent<Text>();
            // At 10 points a second, the score test expects 12.6 after 1.26 s of frames.
            score.pointspersecond = 10;
            score.scoreincreasing = true;
            // Four player prefabs named player0 to player3, kept out of the scene; the tests
            // expect player3 to spawn at x = -3 when Top is 900, and player0 when Top is 800.
            new GameObject("characters").AddComponent<CharacterSpawner>().players = Enumerable.Range(0, 4).Select(i => Player("player" + i)).ToArray();
            new GameObject("touch").AddComponent<TouchControls>();
            new GameObject("events").AddComponent<EventSystem>();

            // The floor's top is at y = -0.5. It is solid, so Engine's physics lands a falling
            // 1-high player on it with its centre at y = 0.
            GameObject floor = Box2D("floor", 0, -1, 30, 1);
            // The stub's NameToLayer assigns a number the first time a layer name is asked for, so
            // "Ground" always resolves.
            floor.layer = LayerMask.NameToLayer("Ground");
            floor.AddComponent<MoveLeft>();
            var recycler = floor.AddComponent<Recycler>();
            // With the start point at x = 5 and the end at x = -5, the floor test expects x = -3
            // after 0.3 s, and after another 0.3 s a position between 4 and 5, i.e. moved back
            // near the start.
            recycler.startpoint = Make("floor start", 5, -1).transform;
            recycler.endpoint = Make("floor end", -5, -1).transform;

            // This is a 1 by 1 trigger at the origin. The building and the roof hang under it, so
            // Instantiate clones them along with the platform once it is a prefab.
            GameObject platform = Box2D("platform", 0, 0, 1, 1, true);
            platform.AddComponent<MoveLeft>();
            var building = new GameObject("building");
            building.transform.SetParent(platform.transform);
            // Two triangles span x from -2 to 2 and y from 0 to 6. The cut test expects two
            // pieces, each 2 wide.
            building.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-2, 0), new Vector3(2, 0), new Vector3(-2, 6), new Vector3(2, 6) }, triangles = new[] { 0, 2, 1, 1, 2, 3 } };
            building.AddComponent<BoxCollider>();
            var roof = new GameObject("roof");
            roof.transform.SetParent(building.transform);
            // The roof is the only object listed; the cut test expects no roof left after the cut.
            building.AddComponent<CutBuilding>().objectsToDestroy = new[] { roof };
            // The spawner sits at x = 30, y = -0.5. The test expects one platform there on the
            // first frame and a second after spawnRate plus randomDelay.
            var buildings = Make("building spawner", 30, -0.5f).AddComponent<SpawnerEdificio>();
            buildings.theplatforms = new[] { Engine.Prefab(platform) };
            buildings.spawnRate = 2;

            // This is a solid 1 by 1 box on the Enemy layer, made a prefab below so that only
            // spawned clones enter the scene.
            GameObject enemy = Box2D("enemy", 0, 0, 1, 1);
            enemy.layer = LayerMask.NameToLayer("Enemy");
            enemy.AddComponent<Enemybehavior>();
            enemy.AddComponent<MoveLeft>();
            GameObject enemies = Make("enemy spawner", 35, 0);
            var spawner = enemies.AddComponent<PrefabSpawner>();
            spawner.prefabtospawn = Engine.Prefab(enemy).transform;
            // The curve goes from 4 at time 0 to 2 at time 1 and is clamped, so Evaluate(0.5) is 3
            // and any later time gives 2.
            spawner.spawncurve = AnimationCurve.Linear(0, 4, 1, 2);
            spawner.theplatforms = new GameObject[0];
            var swing = enemies.AddComponent<SpawnerY>();
            // The test expects the spawner's y to swing between yCenter - hight/2 and yCenter +
            // hight/2.
            swing.yCenter = 0.5f;

            // These are clean-up triggers. The left edge spans y from -10 to 15 at x = -25. Deep
            // pit is a 3D BoxCollider because Engine only pairs 2D shapes with 2D and 3D with 3D,
            // so only it can catch 3D colliders such as the building's.
            Box2D("left edge", -25, 2.5f, 1, 25, true).AddComponent<Destroy2D>();
            Box2D("pit", 0, -20, 200, 1, true).AddComponent<DestroyOnHit>();
            var deep = Make("deep pit", 0, -30).AddComponent<BoxCollider>();
            deep.size = new Vector3(200, 1, 10);
            deep.isTrigger = true;
            deep.gameObject.AddComponent<Destroy3d>();
        }
    }

    // Presses the loaded scene's button of that name and runs the frame in which it takes effect.
    public static bool Press(string name)
    {
        // The first scene object with that name wins when names repeat; with no match, the caller
        // gets false and can report it.
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null)
        {
            return false;
        }
        button.onClick();
        // The frame is needed because a scene change from SceneManager.LoadScene only sets
        // Engine.pending, which the end of Frame loads.
        Engine.Frame();
        return true;
    }

    static void Button(string name, System.Action onClick)
    {
        // The action replaces any earlier one rather than adding to it.
        new GameObject(name).AddComponent<Button>().onClick = onClick;
    }

    static GameObject Make(string name, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static GameObject Box2D(string name, float x, float y, float width, float height, bool isTrigger = false)
    {
        // The box is centred on the position, so Box2D("floor", 0, -1, 30, 1) spans y from -1.5 to
        // -0.5.
        var box = Make(name, x, y).AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box.gameObject;
    }

    static AudioSource Sound(GameObject g, string clip)
    {
        var source = g.AddComponent<AudioSource>();
        // Only the clip's name matters: AudioSource.Play records it in Engine.played, which status
        // lines and tests read.
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static GameObject Player(string name)
    {
        GameObject player = Box2D(name, 0, 0, 1, 1);
        player.tag = "Player";
        var bunny = player.AddComponent<BunnyController>();
        // With gravityScale 5, each frame takes 9.81 * 5 * 0.02 = 0.981 from the vertical
        // velocity.
        player.AddComponent<Rigidbody2D>().gravityScale = 5;
        player.AddComponent<Animator>();
        bunny.jumpsfx = Sound(player, "jump");
        bunny.deathsfx = Sound(player, "death");
        bunny.ceci = Sound(player, "ceci");
        bunny.maresfx = Sound(player, "mare");
        return Engine.Prefab(player);
    }
}
