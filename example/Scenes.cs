using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes out of the game's classes, as the editor's scene files would: the objects, their
/// components, the fields the inspector sets, tags, layers, children and animator controllers.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks below are built as 1 &lt;&lt; layer, so Ground gives 256 and PlayerLayer 512. Each
    /// object's layer must come from these same constants, or the overlap checks and attack masks
    /// miss it.
    /// </summary>
    public const int Ground = 8, PlayerLayer = 9, EnemyLayer = 10;

    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Level", Level);
        SceneManager.Register("Boss", Boss);
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject go, float gravityScale)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    /// <summary>A floor whose top is at y 0.</summary>
    static void Floor(float from, float to)
    {
        // The box is 1 high and centred at y -0.5, so its top sits at 0. Floor(-10, 29) gives a
        // box centred at 9.5 and 39 wide.
        GameObject floor = Make("Floor", (from + to) / 2, -0.5f);
        floor.layer = Ground;
        Box(floor, to - from, 1);
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas", 0, 0);
        canvas.AddComponent<global::Menu>();
        canvas.AddComponent<first_menu>();
        GameObject music = Make("Music", 0, 0);
        music.tag = "AudioSourcer";
        music.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("music");
        music.AddComponent<KeepPlaying>();
    }

    static void Level()
    {
        // The two floors leave a gap from 29 to 33. The pit's trigger below it spans x 29 to 33
        // and y -7 to -5, and the respawn point at 27 stands on the first floor.
        Floor(-10, 29);
        Floor(33, 60);
        Stage();
        GameObject respawn = Make("Respawn", 27, 1);
        GameObject pit = Make("Pit", 31, -6);
        Box(pit, 4, 2, trigger: true);
        pit.AddComponent<HurtFloor>().respawn = respawn.transform;

        // Each pickup stands at its last argument's x. Tests walk the player over the first three
        // in order, and put it on the heal at 36 and the next level at 40, past the gap.
        GameObject[] items =
        {
            Pickup(0, "double jump", 3), Pickup(2, "attack", 5), Pickup(3, "dash", 7),
            Pickup(1, "heal", 36), Pickup(4, "next level", 40),
        };
        GameObject[] enemies = { Colossus(14), Archer(25) };

        GameObject pause = Make("Pause", 0, 0);
        pause.AddComponent<first_menu>();
        pause.AddComponent<AuxPause>();
        pause.AddComponent<DestroyAudioOnExit>();

        // AddComponent runs Awake at once, so fields assigned after it are not yet set when Awake
        // runs. This holds here and for every component below.
        var manager = Make("GameManager", 0, 0).AddComponent<GameManagerScript>();
        manager.playerRespawnPosition = respawn.transform;
        manager.items = items;
        manager.enemys = enemies;
    }

    static void Boss()
    {
        Floor(-10, 30);
        Stage();
        GameObject boss = Make("Boss", 10, 1);
        Box(boss, 1.5f, 2);
        Body(boss, 1);
        boss.AddComponent<SpriteRenderer>();
        var idle = new AnimatorState { name = "Idle", behaviours = new StateMachineBehaviour[] { new LookAtPlayer() } };
        idle.To("Walk", trigger: "Walk").To("Attack", trigger: "Attack1");
        // Attack always runs on into Deadly and then back to Idle, so one Attack1 trigger fires
        // BossAttack and then BossDeadlyAttack.
        boss.AddComponent<Animator>().controller = new AnimatorController
        {
            states = new[]
            {
                idle,
                new AnimatorState { name = "Walk", length = 0.2f, behaviours = new StateMachineBehaviour[] { new GoToPlayer() } }
                    .To("Idle", atEnd: true),
                new AnimatorState { name = "Attack", behaviours = new StateMachineBehaviour[] { new BossAttack() }, events = new[] { "BossAttack" } }
                    .To("Deadly", atEnd: true),
                new AnimatorState { name = "Deadly", events = new[] { "BossDeadlyAttack" } }.To("Idle", atEnd: true),
            },
        };
        var brain = boss.AddComponent<global::Boss>();
        // Must equal the tag the player gets in Player.
        brain.player_tag = "player";
        brain.detection_distance = 2.5f;
        var weapon = boss.AddComponent<BossWeapon>();
        weapon.attackOffset = new Vector3(-1, 0, 0);
        weapon.attackOffset2 = new Vector3(-4, 0, 0);
        weapon.attackRange = 1.5f;
        // 1 << 9 is 512, so the weapon hits only objects on the player layer.
        weapon.attackMask = 1 << PlayerLayer;
        boss.AddComponent<BossHealth>();
    }

    /// <summary>What both levels share: the sound manager, the player with its HP icons, and the camera.</summary>
    static void Stage()
    {
        GameObject sounds = Make("SoundManager", 0, 0);
        sounds.tag = "SoundManager";
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<Sounds>();

        GameObject player = Player(0);

        var camera = new GameObject("Camera");
        camera.transform.localPosition = new Vector3(0, -3.87f, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMove>().follow = player;
    }

    static GameObject Player(float x)
    {
        // The 2-high box centred at y 1 spans 0 to 2, so the player starts standing on the floor
        // top. Enemies and the boss start the same way.
        GameObject player = Make("Player", x, 1);
        // Lowercase "player" is the tag the boss, the colossus, the archer and their collision
        // checks look for.
        player.tag = "player";
        player.layer = PlayerLayer;
        Rigidbody2D body = Body(player, 2);
        Box(player, 1, 2);
        player.AddComponent<SpriteRenderer>();
        var animator = player.AddComponent<Animator>();
        var walking = new System.Func<Animator, bool>(a => a.GetFloat("speed") > 0);
        animator.controller = new AnimatorController
        {
            states = new[]
            {
                new AnimatorState { name = "Idle" }.To("Hurt", trigger: "hurtPlayer").To("Walk", when: walking),
                new AnimatorState { name = "Walk", length = 0.3f, events = new[] { "Pasito" } }
                    .To("Hurt", trigger: "hurtPlayer").To("Idle", when: a => !walking(a)),
                new AnimatorState { name = "Hurt", behaviours = new StateMachineBehaviour[] { new NotHurtAnymore() } }
                    .To("Idle", when: a => a.GetFloat("timerHurt") <= 0),
            },
        };
        // Hurt goes back to Idle only once timerHurt is 0 or below. A value of 0 here would let
        // the first Hurt end on its next check.
        animator.controller.floats["timerHurt"] = 0.5f;

        // Local y -1 puts the detector at the bottom of the 2-high box, where the feet meet the
        // floor.
        GameObject feet = Make("FloorDetector", 0, -1, player.transform);
        GameObject attackPoint = Make("AttackPoint", 0.3f, 0, player.transform);

        var move = player.AddComponent<PlayerMove>();
        move.FuerzaDeSalto = 10;
        move.Velocidad = 5;
        move.attackPoint_ = attackPoint;
        move.floorDecector = feet.transform;
        move.DetectorDeCapas = 1 << Ground;

        var stats = player.AddComponent<PlayerStats>();
        stats.max_hp_ = 3;

        var attack = player.AddComponent<PlayerAttack>();
        attack.attackMask = 1 << EnemyLayer;
        // The attack pickup turns this on. Before that, a strike leaves an enemy's health as it
        // was, as a test checks.
        attack.playerCanAttack = false;
        attack.attackPoint = attackPoint.transform;

        var dash = player.AddComponent<DashPlayer>();
        dash.dashSpeed = 15;
        dash.startDashTime = 0.2f;
        dash.animator = animator;

        // Set names fields by string, so each string must match the component's field name
        // exactly.
        player.AddComponent<PlayerAtCollisionWith>()
            .Set("rigid_body_", body).Set("impulse_time_limit_", 0.2f).Set("impulse_force_", 10f);
        player.AddComponent<LoadPasoSound>();

        GameObject fade = Make("Fade", 0, 0, player.transform);
        fade.AddComponent<Image>();
        // transition_less_hp_ 0.25 is the fade alpha a test expects after one hit.
        fade.AddComponent<DeadTransition>()
            .Set("time_to_reset", 2f).Set("new_scene_", "Menu").Set("player_stats_", stats)
            .Set("transition_less_hp_", 0.25f).Set("transition_delta_", 0.02f);

        GameObject icons = Make("HPIcons", 0, 0);
        var hp = icons.AddComponent<PlayerHP>();
        hp.player_stats_ = stats;
        // There is one icon for each of the 3 points of max_hp_. A hit from 3 to 2 hides HP3.
        hp.cerebros = new[] { Make("HP1", 0, 0, icons.transform), Make("HP2", 1, 0, icons.transform), Make("HP3", 2, 0, icons.transform) };
        stats.player_hp_ui_ = hp;
        return player;
    }

    static GameObject Pickup(int identifier, string name, float x)
    {
        GameObject item = Make("Pickup " + name, x, 0.5f);
        Box(item, 1, 1, trigger: true);
        item.AddComponent<SpriteRenderer>();
        GameObject shown = Make("Obtained " + name, 0, 3);
        shown.AddComponent<SpriteRenderer>().enabled = false;
        var pickup = item.AddComponent<PickUpItem>();
        pickup.Identifier = identifier;
        pickup.name = name;
        pickup.ObtainSprite = shown;
        return item;
    }

    /// <summary>
    /// What both enemies share: body, box, Entity1, the patrol, the side triggers and the ground
    /// detector ahead of the feet (rotation 0 walks left).
    /// </summary>
    static status_machine Enemy(string name, float x, int health, float sight)
    {
        GameObject enemy = Make(name, x, 1);
        enemy.layer = EnemyLayer;
        Box(enemy, 1, 2);
        Body(enemy, 1);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Entity1>().Set("health_", health);
        // At x -0.7 the detector sits past the left edge of the 1-wide box. That is ahead of the
        // feet while the enemy walks left with dir_ (-1, 0).
        GameObject ahead = Make("GroundDetector", -0.7f, -1, enemy.transform);
        // Each side trigger is sight wide and starts at the body's edge at 0.5. For the colossus
        // (sight 3) the right one is centred at 2 and spans 0.5 to 3.5.
        Box(Make("RightSide", 0.5f + sight / 2, 0, enemy.transform), sight, 2, trigger: true).gameObject.AddComponent<right_collision>();
        Box(Make("LeftSide", -0.5f - sight / 2, 0, enemy.transform), sight, 2, trigger: true).gameObject.AddComponent<left_collision>();
        var machine = enemy.AddComponent<status_machine>();
        var patrol = enemy.AddComponent<patrol_state>().Set("machine_", machine).Set("seed_range_", new Vector2(1, 3));
        return machine.Set("move_speed_", new Vector2(1.5f, 0)).Set("dir_", new Vector2(-1, 0))
            .Set("ground_detector_", ahead.transform).Set("detector_radius_", 0.1f)
            .Set("ground_mask_", (LayerMask)(1 << Ground)).Set("patrol_state_", patrol);
    }

    static GameObject Colossus(float x)
    {
        status_machine machine = Enemy("Colossus", x, 20, 3);
        GameObject colossus = machine.gameObject;
        colossus.tag = "enemy";
        colossus.GetComponent<Animator>().controller = new AnimatorController
        {
            states = new[]
            {
                new AnimatorState { name = "Idle" }.To("Attack", when: a => a.GetBool("attacking")),
                new AnimatorState { name = "Attack", events = new[] { "Attack" } }.To("Idle", when: a => !a.GetBool("attacking")),
            },
        };
        var attack = colossus.AddComponent<colossus_attack>();
        attack.machine_ = machine;
        attack.Set("target_", "player").Set("right_collision_", colossus.GetComponentInChildren<right_collision>())
            .Set("left_collision_", colossus.GetComponentInChildren<left_collision>())
            .Set("impulse_force_", 0.1f).Set("charge_attack_time_", 1f).Set("recharge_attack_time_", 0.5f)
            .Set("attackOffset", new Vector3(-1, 0, 0)).Set("attackRange", 1.5f).Set("attack_mask", (LayerMask)(1 << PlayerLayer));
        // The machine and its states refer to each other, so the state is handed to the machine
        // only after it is made.
        machine.Set("colossus_state_", attack);
        colossus.AddComponent<CollisionWithTarget>().Set("target_", "player");
        return colossus;
    }

    static GameObject Archer(float x)
    {
        GameObject arrow = Engine.Prefab(Make("Arrow", 0, 0));
        Box(arrow, 0.5f, 0.2f, trigger: true);
        // Gravity scale 0 keeps the arrow on a straight line at arrow_speed_.
        Body(arrow, 0);
        arrow.AddComponent<arrow>();

        status_machine machine = Enemy("Archer", x, 10, 8);
        GameObject archer = machine.gameObject;
        var ranged = archer.AddComponent<ranged_attack>();
        ranged.machine_ = machine;
        ranged.Set("target_", "player").Set("right_collision_", archer.GetComponentInChildren<right_collision>())
            .Set("left_collision_", archer.GetComponentInChildren<left_collision>()).Set("arrow_prefab_", arrow)
            .Set("attack_delay_", 0.5f).Set("shoots_max_in_attack", 3)
            .Set("arrow_speed_", new Vector2(8, 0)).Set("arrow_timeout_", 2f);
        machine.Set("ranged_state_", ranged);
        return archer;
    }
}
