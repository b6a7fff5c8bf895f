/*
 * Runs one test per game feature on the scenes the example builds. Each test drives a scene with
 * Scenes.Press, Engine.Frame and Engine.Run, then checks texts, PlayerPrefs values, recorded
 * sounds, positions and which objects remain. The constructor resets the shared statics the tests
 * read: the scene builder, PlayerPrefs, the played sounds, and the console, which is redirected
 * into a fresh writer. Lookups go through the stub's list of scene objects, so prefabs are never
 * found and only clones or built objects match.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, each on a scene as the example builds it, driven by frames and input.
public class Jobs
{
    readonly StringWriter output = new StringWriter();

    public Jobs()
    {
        Engine.build = Scenes.Build;
        PlayerPrefs.DeleteAll();
        System.Console.SetOut(output);
        Engine.played.Clear();
    }

    /// <summary>
    /// Names include the "(Clone)" suffix that Instantiate adds, e.g. All("enemy(Clone)").
    /// </summary>
    static Transform[] All(string name) => Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == name).ToArray();
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    [Fact]
    public void TitleButtonsLoadTheirScenesAndSpaceQuits()
    {
        Engine.Load("Title");
        Scenes.Press("chars");
        Assert.Equal("Charui", Engine.scene);
        Engine.Load("Title");
        Scenes.Press("play");
        Assert.Equal("v", Engine.scene);
        Engine.Load("Title");
        Engine.Frame(space: true);
        Assert.True(Engine.quit);
        // quit is a static flag, so it is cleared here rather than left for later tests.
        Engine.quit = false;
    }

    [Fact]
    public void CharacterChoiceIsSavedAndRefusedUnderItsBar()
    {
        // With Top at 300, the test expects pick 2 refused with its text and sound, and pick 1
        // saved with no second sound.
        PlayerPrefs.SetFloat("Top", 300);
        Engine.Load("Charui");
        Scenes.Press("pick 2");
        Assert.Contains("su seleccion es2", output.ToString());
        Assert.Equal("llega a 450 metros", Find<Text>().text);
        Assert.Equal(new[] { "notenough" }, Engine.played);
        Scenes.Press("pick 1");
        Assert.Equal(1, PlayerPrefs.GetInt("SellectedCharacter"));
        Assert.Single(Engine.played);
    }

    [Fact]
    public void ChosenCharacterSpawnsOnlyAboveItsBar()
    {
        // Character 3 is expected to spawn at a Top of 900 and to fall back to player0 at 800.
        PlayerPrefs.SetInt("SellectedCharacter", 3);
        PlayerPrefs.SetFloat("Top", 900);
        Engine.Load("v");
        Engine.Frame();
        Assert.Equal(-3, All("player3(Clone)").Single().position.x);
        PlayerPrefs.SetFloat("Top", 800);
        Engine.Load("v");
        Engine.Frame();
        Assert.Equal("player0(Clone)", Object.FindObjectsOfType<BunnyController>().Single().gameObject.name);
    }

    [Fact]
    public void ScoreRisesByPointsPerSecondAndTheBestIsSaved()
    {
        PlayerPrefs.SetFloat("Top", 12);
        Engine.Load("v");
        Engine.Frame();
        var score = Find<ScoreManager>();
        Assert.Equal("TOP: 12mts", score.highscoreText.text);
        // One frame plus Run(1.24f)'s 62 frames make 63 frames of 0.02 s, i.e. 1.26 s, so the
        // score is 12.6. It shows as "13mts", and since it passes the old Top of 12 it is also
        // saved as the new Top.
        Engine.Run(1.24f);
        Assert.Equal(1.26f * score.pointspersecond, score.scoreCount, 3);
        Assert.Equal("13mts | TOP: 13mts", score.scoreText.text + " | " + score.highscoreText.text);
        Assert.Equal(score.scoreCount, PlayerPrefs.GetFloat("Top"));
        score.scoreincreasing = false;
        Engine.Frame();
        Assert.Equal(1.26f * score.pointspersecond, score.scoreCount, 3);
    }

    [Fact]
    public void TapsJumpTwiceUntilGroundGivesThemBack()
    {
        Engine.Load("v");
        // With both spawners off, no platform or enemy disturbs the jumps. The 10 frames of
        // Run(0.2f) let the bunny land on the floor.
        Find<SpawnerEdificio>().enabled = Find<PrefabSpawner>().enabled = false;
        Engine.Run(0.2f);
        var bunny = Find<BunnyController>();
        var body = bunny.GetComponent<Rigidbody2D>();
        // push is one frame of AddForce; fall is 9.81 * 5 * 0.02 = 0.981, which physics takes
        // after Update in the same frame.
        float push = bunny.bunnyjumpforce * Time.fixedDeltaTime, fall = 9.81f * body.gravityScale * Time.fixedDeltaTime;
        // A tap over the UI must not jump, so the resting velocity stays 0.
        Engine.Frame(tap: true, overUI: true);
        Assert.Equal(0, body.velocity.y);
        Engine.Frame(tap: true);
        Assert.Equal(push - fall, body.velocity.y, 3);
        Assert.Equal(new[] { "jump" }, Engine.played);
        Engine.Run(0.6f);
        // The Animator's vVelocity is expected to hold the velocity from before this frame's
        // gravity.
        Assert.Equal(body.velocity.y + fall, bunny.GetComponent<Animator>().GetFloat("vVelocity"), 3);
        Engine.Frame(tap: true);
        // The second jump in the air is expected to set the velocity to 1.25 * push, not add to
        // it; the next tap is ignored and only gravity applies.
        Assert.Equal(1.25f * push - fall, body.velocity.y, 3);
        Engine.Frame(tap: true);
        Assert.Equal(1.25f * push - 2 * fall, body.velocity.y, 3);
        Engine.Run(2);
        Engine.Frame(tap: true);
        // After landing during Run(2), a tap gives a first jump again.
        Assert.Equal(push - fall, body.velocity.y, 3);
    }

    [Fact]
    public void EnemyContactStopsTheRunAndReturnsToTitleAfterAnAd()
    {
        Engine.Load("v");
        // Within 4 s an enemy from x = 35 reaches the bunny. The test expects the run stopped, the
        // bunny's collider off and the sounds ceci then death, with the return to Title coming in
        // the following 2 s after the ad line is printed.
        Engine.Run(4);
        var bunny = Find<BunnyController>();
        var score = Find<ScoreManager>();
        Assert.True(bunny.GetComponent<Animator>().GetBool("bunnyhurt"));
        Assert.Equal(0, score.scoreCount);
        Assert.False(score.scoreincreasing || score.enabled || Find<SpawnerEdificio>().enabled || Object.FindObjectsOfType<MoveLeft>().Any(m => m.enabled));
        Assert.False(bunny.GetComponent<Collider2D>().enabled);
        Assert.Equal(new[] { "ceci", "death" }, Engine.played);
        Assert.Equal("v", Engine.scene);
        Engine.Run(2);
        Assert.Equal("Title", Engine.scene);
        Assert.Contains("interstitial YOUR_AD_UNIT_ID shown", output.ToString());
    }

    [Fact]
    public void AttackOnTheGroundDestroysEnemiesAndTheBunnyLives()
    {
        Engine.Load("v");
        Engine.Run(0.1f);
        var touch = Find<TouchControls>();
        var bunny = Find<BunnyController>();
        Transform enemy = All("enemy(Clone)").Single();
        // AButton is called without a frame, so its flags and its sound are checked straight away.
        touch.AButton();
        Assert.True(bunny.buttonpressed && bunny.GetComponent<Animator>().GetBool("marepoto"));
        Assert.Equal(new[] { "mare" }, Engine.played);
        Engine.Run(3.8f);
        Assert.DoesNotContain(enemy, Object.FindObjectsOfType<Transform>());
        Assert.False(bunny.GetComponent<Animator>().GetBool("bunnyhurt"));
        touch.Aunpressed();
        Assert.False(bunny.buttonpressed || bunny.GetComponent<Animator>().GetBool("marepoto"));
        // The tap lifts the bunny off the ground, and AButton is then expected not to press.
        Engine.Frame(tap: true);
        touch.AButton();
        Assert.False(bunny.buttonpressed);
    }

    [Fact]
    public void BuildingSpawnerPlacesPlatformsAtOnceAndAfterItsDelay()
    {
        Engine.Load("v");
        var spawner = Find<SpawnerEdificio>();
        Engine.Frame();
        Assert.Equal(spawner.transform.position.x, All("platform(Clone)").Single().position.x);
        // Stopping 0.05 s short of spawnRate leaves the first platform alone; adding randomDelay +
        // 0.1 s brings the second.
        Engine.Run(spawner.spawnRate - 0.05f);
        Assert.Single(All("platform(Clone)"));
        Engine.Run(spawner.randomDelay + 0.1f);
        Assert.Equal(2, All("platform(Clone)").Length);
    }

    [Fact]
    public void BuildingIsCutInTwoWithWallsAndGroundStrips()
    {
        Engine.Load("v");
        // In 55 frames the building is expected to be cut into two 2-wide pieces, both under the
        // platform clone, with only the first holding a Rigidbody2D.
        Engine.Run(1.1f);
        Transform[] pieces = All("building");
        Assert.Equal(2, pieces.Length);
        Assert.Empty(All("roof"));
        for (int i = 0; i < 2; i++)
        {
            Assert.Same(All("platform(Clone)").Single(), pieces[i].parent);
            Assert.Equal(2, pieces[i].GetComponent<MeshFilter>().mesh.bounds.size.x, 3);
            Assert.Equal(i == 0, pieces[i].GetComponent<Rigidbody2D>() != null);
            Transform[] parts = All("New Game Object").Where(t => t.parent == pieces[i]).ToArray();
            Assert.Equal(new[] { LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Ground") }, parts.Select(p => p.gameObject.layer));
            // Each piece has an Enemy-layer child and a Ground-layer child, offset by 2 per piece,
            // e.g. (-1.5, 3) and (-1, 5.5) for the first piece.
            Assert.Equal(pieces[i].position + new Vector3(-1.5f + 2 * i, 3), parts[0].position);
            Assert.Equal(pieces[i].position + new Vector3(-1 + 2 * i, 5.5f), parts[1].position);
        }
    }

    [Fact]
    public void EnemySpawnerFollowsItsCurveAndSwingsInItsRange()
    {
        Engine.Load("v");
        var spawner = Find<PrefabSpawner>();
        var swing = Find<SpawnerY>();
        Engine.Frame();
        Assert.Equal(spawner.transform.position.x, All("enemy(Clone)").Single().position.x);
        // Evaluate(0) is 4 s, or 200 frames; recording the spawner's y over 197 frames stays short
        // of the second enemy, and the 5 frames of Run(0.1f) then pass the delay.
        float[] y = Enumerable.Range(1, (int)(spawner.spawncurve.Evaluate(0) / Time.fixedDeltaTime) - 3).Select(i => { Engine.Frame(); return spawner.transform.position.y; }).ToArray();
        Assert.Single(All("enemy(Clone)"));
        Assert.Equal(swing.yCenter - swing.hight / 2f, y.Min(), 1);
        Assert.Equal(swing.yCenter + swing.hight / 2f, y.Max(), 1);
        Engine.Run(0.1f);
        Assert.Equal(2, All("enemy(Clone)").Length);
    }

    [Fact]
    public void FloorScrollsLeftAndIsRecycled()
    {
        Engine.Load("v");
        Transform floor = All("floor").Single();
        // The 15 frames of Run(0.3f) move the floor to -3, i.e. 10 units a second. The next 15
        // frames would take it past the end at -5, so it is expected back between 4 and 5.
        Engine.Run(0.3f);
        Assert.Equal(-3, floor.position.x, 3);
        Engine.Run(0.3f);
        Assert.InRange(floor.position.x, 4, 5);
    }

    [Fact]
    public void CleanUpTriggersDestroyWhatEntersThem()
    {
        Engine.Load("v");
        // The probes are plain solid colliders. The trigger flag on the edge or pit alone makes
        // Engine send the trigger message that destroys them, and a 3D probe is used for the 3D
        // deep pit.
        new GameObject("probe").AddComponent<BoxCollider2D>().transform.position = All("left edge").Single().position;
        new GameObject("probe").AddComponent<BoxCollider2D>().transform.position = All("pit").Single().position;
        new GameObject("probe").AddComponent<BoxCollider>().transform.position = All("deep pit").Single().position;
        Engine.Frame();
        Assert.Empty(All("probe"));
    }
}
