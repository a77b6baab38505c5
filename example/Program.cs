// The example: plays Unity's part. It builds the main menu (scene 0) and the level (scene 1) in code
// from the scripts in src/, with their fields filled as the editor would, runs the frames on the
// stand-in engine and takes keys, clicks and waits from standard input.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Game
{
    public static void Main(string[] args)
    {
        // An optional first argument is stored under selectedLevel before any scene is built, so
        // it is already in place on the first frame.
        if (args.Length > 0) PlayerPrefs.SetInt("selectedLevel", int.Parse(args[0]));
        Start();
        // The loop starts with an empty line, which runs no frame, so the first pass only reports
        // what Start's frame logged and drew; it stops at the end of input or once
        // Application.Quit has set Engine.quit.
        for (var line = ""; line != null && !Engine.quit; line = Console.ReadLine())
        {
            Command(line);
            Report();
        }
    }

    /// <summary>Registers the two scenes, loads the menu and runs its first frame.</summary>
    public static void Start()
    {
        Engine.AddScene(0, Menu);
        Engine.AddScene(1, Level);
        Engine.Load(0);
        // Clears the log so that the first report covers only the first frame.
        Engine.log.Clear();
        Engine.Frame();
    }

    /// <summary>key NAME, click X Y, wait SECONDS, list or destroy NAME.</summary>
    public static void Command(string line)
    {
        // The appended empty word gives blank input a first word of "", which falls to default and
        // runs no frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        switch (words[0])
        {
            // The press is queued, and Input.GetKeyDown sees it only during the frame run at the
            // end of this method.
            case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "click": Engine.Click(float.Parse(words[1]), float.Parse(words[2])); break;
            case "wait":
                // Runs round(seconds / deltaTime) frames, counting the one at the end: wait 1
                // gives n = 50, the loop runs 49 frames for n = 50 down to 2, and the final
                // Engine.Frame makes 50, which is one second at 0.02 seconds a frame.
                for (var n = Math.Round(float.Parse(words[1]) / Time.deltaTime); n > 1 && !Engine.quit; n--) Engine.Frame();
                break;
            case "list":
                // Lists only active objects that are in the scene, so prefabs and inactive objects
                // are left out; it returns before running a frame.
                foreach (var g in Engine.objects.Where(g => g.activeSelf)) Console.WriteLine($"{g.name} {g.tag} {g.transform.position}");
                return;
            case "destroy":
                // Only an active object can be found, and its destruction is applied at the end of
                // the frame run below.
                if (GameObject.Find(words[1]) is GameObject found) Object.Destroy(found);
                break;
            default: return;
        }
        // Each handled command except list runs one frame here, so its effect shows in the report.
        Engine.Frame();
    }

    /// <summary>Prints what was logged since the last report, a line with its count, and what the last frame drew.</summary>
    static void Report()
    {
        // Repeated log lines are printed once with their count, in the order they first appear:
        // three "Gunfire sound plays" lines give "Gunfire sound plays (x3)".
        foreach (var line in Engine.log.GroupBy(l => l)) Console.WriteLine(line.Count() > 1 ? $"{line.Key} (x{line.Count()})" : line.Key);
        Engine.log.Clear();
        // Engine.Frame clears drawn before its OnGUI pass, so this lists only what the last frame
        // drew.
        foreach (var item in Engine.drawn) Console.WriteLine("  drawn: " + item);
    }

    static Texture2D Blank(string name) => new() { name = name };
    /// <summary>
    /// The names fill customStyles by position, so a script that indexes the array draws or clicks
    /// the style named at that index.
    /// </summary>
    static GUISkin Skin(params string[] styles) => new() { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
    static AnimationClip[] Clips(params string[] names) => names.Select(n => new AnimationClip { name = n }).ToArray();

    static GameObject Put(string name, float x, float z, string tag = "Untagged", float y = 0, bool active = true)
    {
        var g = new GameObject(name) { tag = tag, activeSelf = active };
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Reads the numbers as x, z pairs: Points(-10, 5, 10, 5) puts two points at (-10, 0, 5) and
    /// (10, 0, 5).
    /// </summary>
    static Transform[] Points(params float[] xz) => xz.Chunk(2).Select(p => Put("Point", p[0], p[1]).transform).ToArray();

    static GameObject Sound(string name, string tag = "Untagged")
    {
        var g = Put(name, 0, 0, tag);
        g.AddComponent<AudioSource>();
        return g;
    }

    static void Box(GameObject g, float x, float y, float z) => g.AddComponent<Collider>().size = new Vector3(x, y, z);

    static void Menu()
    {
        var menu = Put("Menu", 0, 0).AddComponent<FirstSceneScript>();
        menu.skin = Skin("play", "more", "unused", "yes", "no");
        menu.backgroung = Blank("menu-background");
        menu.btnExit = Blank("exit-dialog");
        menu.bg = Blank("dim");
    }

    static void Level()
    {
        var walk = Clips("walk", "walk2");
        var attack = Clips("attack", "attack2");

        var player = Put("Player", 0, 0, "Player");
        var guns = player.AddComponent<GunHanddle>();
        // Only Gun1 starts active, which matches GunHanddle's starting index of 0.
        guns.guns = Enumerable.Range(1, 4).Select(i => Put("Gun" + i, 0, 0, active: i == 1)).ToArray();
        var input = player.AddComponent<FPSInputController>();
        // This 4 by 2 by 4 box overlaps an enemy's 1 by 2 by 1 box when their centres are at most
        // 2.5 apart in both x and z, because Collider.Overlaps compares twice the distance with
        // the summed sizes.
        Box(Put("AttackZone", 0, 0, "attack"), 4, 2, 4);
        Box(Put("Ground", 0, 0, "scene", -0.5f), 200, 1, 200);
        Sound("EnemySound", "enemySound");

        // Once taken out of the scene, the blast takes part in frames only through copies made
        // from it.
        var blast = Engine.Prefab(Put("Blast", 0, 0));
        var main = Put("MainGame", 0, 0).AddComponent<MainGame>();
        main.skin = Skin("next", "restart", "menu", "unused3", "unused4", "resume", "unused6", "gun1", "gun2", "gun3", "gun4", "lock");
        (main.buttonPause, main.buttonCleared, main.gameOverBg) = (Blank("paused"), Blank("level-cleared"), Blank("game-over"));
        (main.gunsbg, main.playerHited, main.bg) = (Blank("guns"), Blank("hit"), Blank("dim"));
        main.redar = main.gameObject.AddComponent<RadarSystem>();
        (main.gunHanddle, main.inputControler) = (guns, input);
        main.bombexploin = blast.transform;
        main.bombGeneratePoint = Points(-10, 5, 10, 5, -5, 10, 5, 10).Select(t => t.gameObject).ToArray();
        (main.other, main.sound) = (Sound("BombSound"), Sound("Gunfire"));

        var health = Put("HealthBar", 0, 0).AddComponent<HealthBar>();
        health.sking = Skin("health-background", "health");
        health.EnergyLowsound = Sound("EnergyLow");
        health.gameObject.AddComponent<AudioSource>().volume = 0.5f;

        // The prefab's AttackOnPlayer points at the prefab's own PatrolBehavior and Status, and
        // Instantiate repoints such fields at the copy's components.
        var enemy = Engine.Prefab(Put("Enemy", 0, 0, "stag"));
        var attacker = enemy.AddComponent<AttackOnPlayer>();
        (attacker.patrolBehavior, attacker.status) = (enemy.AddComponent<PatrolBehavior>(), enemy.AddComponent<Status>());
        attacker.attackAnimation = attack;
        enemy.AddComponent<Animation>();
        Box(enemy, 1, 2, 1);
        var spawner = Put("Spawner", 0, 40).AddComponent<GeneratePoints>();
        spawner.generateObject = enemy;
        spawner.secondGenerateObject = Put("Spawner2", 0, 50, active: false);
        spawner.generatingPoints = Points(-20, 40, -10, 40, 0, 40, 10, 40, 20, 40);
        spawner.patrolPoints = new[] { Points(-10, 20, 0, 0), Points(10, 20, 0, 0), Points(30, 30, 30, 50) }
            .Select(p => new GeneratePoints.PatrolPoints { points = p }).ToArray();
        (spawner.walkAnimationList, spawner.runAnimationList, spawner.walkSpeed) = (walk, Clips("run"), 3);

        // Two placed enemies, at z 15 and z 60, each patrol between x 5 and x -5 at their own z.
        foreach (var (name, z) in new[] { ("Enemy1", 15f), ("Enemy2", 60f) })
        {
            var e = Put(name, 0, z, "stag");
            var patrol = e.AddComponent<PatrolBehavior>();
            (patrol.patrolPoints, patrol.patrolWalkAnimationList) = (Points(5, z, -5, z), walk);
            var status = e.AddComponent<Status>();
            e.AddComponent<Animation>();
            e.AddComponent<Rigidbody>();
            var controller = e.AddComponent<EnemyController>();
            (controller.animIdle, controller.animFire, controller.patrolBehavior) = (Clips("idle")[0], Clips("fire")[0], patrol);
            controller.flame = Put(name + "Flame", 0, z, active: false);
            var fire = e.AddComponent<EnemyFireControl>();
            (fire.enemyFire, fire.status) = (Put(name + "Fire", 0, z, active: false), status);
            var stop = e.AddComponent<StopAllAnimation>();
            (stop.attackAnimation, stop.patrolBehavior) = (attack, patrol);
        }

        var parachutes = Put("Parachutes", 0, 0).AddComponent<GeneratePerachuteEnemies>();
        // Parachutists 1 to 12 stand at x = 3i - 20, from -17 to 16, at height 3 and start
        // inactive, with a landing point below them at y 0.2 and a parachute above them at y 4.
        for (var i = 1; i <= 12; i++)
        {
            var p = Put("Parachutist" + i, i * 3 - 20, 10, "stag", 3, false);
            var patrol = p.AddComponent<PatrolBehavior>();
            (patrol.patrolPoints, patrol.patrolWalkAnimationList) = (new[] { Put("Landing" + i, i * 3 - 20, 10, y: 0.2f).transform }, Clips("fall"));
            p.AddComponent<Animation>();
            p.AddComponent<Rigidbody>();
            var stop = p.AddComponent<StopAllAnimation>();
            (stop.attackAnimation, stop.patrolBehavior) = (attack, patrol);
            p.AddComponent<RemoveParachot>().parachot = Put("Parachute" + i, i * 3 - 20, 10, y: 4);
            // The twelve fields enemy1 to enemy12 are filled by name through reflection.
            typeof(GeneratePerachuteEnemies).GetField("enemy" + i).SetValue(parachutes, p);
        }

        var blasts = Put("BombBlast", 0, 0).AddComponent<BombBlast>();
        (blasts.prefeb, blasts.other) = (blast.transform, Sound("BlastSound"));
        blasts.bombGeneratePoint = Points(-30, 30, 0, 35, 30, 30).Select(t => t.gameObject).ToArray();

        // ImageEffectBase builds its material from this shader, so the blit is reported under the
        // name color-correction.
        var effect = Put("Camera", 0, 0).AddComponent<ColorCorrectionEffect>();
        (effect.shader, effect.textureRamp) = (new Shader { name = "color-correction" }, Blank("ramp"));
    }
}
