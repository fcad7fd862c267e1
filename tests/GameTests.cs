/*
 * Drives the whole game through scripted input and checks what it does: menus and scene loads,
 * music, walking, jumping, dashing, strikes, damage, healing, pickups, the fade, the pit, the
 * camera, the enemies and the sounds. Each test starts the game with Host.Start or Level, then
 * issues commands through Run, such as click with an object and a method name, wait, right, left,
 * jump, dash and attack, and moves objects with Put. Results are read back from the scene name,
 * from Engine.log lines counted with Count, from components reached with Get and Find, from
 * private fields read with Field, and from Stats.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game does.</summary>
public class GameTests : Play
{
    [Fact]
    public void MenusLoadLevelAndBackAndQuit()
    {
        Host.Start();
        Run("click Canvas PlayGame");
        Assert.Equal("Level", Scene);
        Run("click Pause menuScene");
        Assert.Equal("Menu", Scene);
        Run("click Canvas QuitGame");
        Assert.True(Engine.quit);
        // Quitting must be logged exactly once, not just flag Engine.quit.
        Assert.Equal(1, Count("[quit]"));
    }

    [Fact]
    public void MusicPlaysOnceSurvivesTheLoadAndIsRemoved()
    {
        Host.Start();
        Run("click Music PlayMusic");
        // The second click must not start the music again, so the play line is counted once after
        // two clicks.
        Run("click Music PlayMusic");
        Assert.Equal(1, Count("[play] music"));
        Run("click Canvas PlayGame");
        Run("wait 1");
        // The music object has to outlive the load of the level scene.
        Assert.NotNull(Find("Music"));
        Run("click Music StopMusic");
        Assert.Equal(1, Count("[stop] music"));
        // The destrulle button both logs its message and removes the music object, checked by Find
        // giving null.
        Run("click Pause destrulle");
        Assert.Equal(1, Count("[log] destrullendoAudio"));
        Assert.Null(Find("Music"));
    }

    [Fact]
    public void WalkingMovesFlipsAndKeepsToTheFloor()
    {
        Level();
        Run("right 20");
        // Holding right sets a horizontal velocity of exactly 5.
        Assert.Equal(5f, Get<Rigidbody2D>("Player").velocity.x);
        Assert.InRange(Find("Player").transform.position.x, 1.8f, 2f);
        Assert.False(Get<SpriteRenderer>("Player").flipX);
        // The attack point sits 0.3 on the side the player faces, so turning left must flip it to
        // -0.3.
        Assert.Equal(0.3f, Find("AttackPoint").transform.localPosition.x);
        Run("left 10");
        Assert.InRange(Find("Player").transform.position.x, 1f, 1.2f);
        Assert.True(Get<SpriteRenderer>("Player").flipX);
        Assert.Equal(-0.3f, Find("AttackPoint").transform.localPosition.x);
        // Compared to two decimals: the floor holds the player at a height of 1 while walking.
        Assert.Equal(1f, Find("Player").transform.position.y, 2);
    }

    [Fact]
    public void JumpLandsAndAJumpInTheAirNeedsThePickup()
    {
        Level();
        Run("jump");
        Assert.Equal(1, Count("[sound] SALTO"));
        Run("wait 10");
        Assert.True(Find("Player").transform.position.y > 2f);
        Run("jump");
        // A first jump gives a vertical velocity of 10, as the last check shows, so anything under
        // 9 here means the jump in the air was refused and gravity kept slowing the player.
        Assert.True(Get<Rigidbody2D>("Player").velocity.y < 9f);
        Run("wait 60");
        Assert.Equal(1f, Find("Player").transform.position.y, 2);

        // Walking right 35 reaches the double jump pickup, which raises SaltosMaximos to 2 and
        // lets the later jump in the air reset the velocity to 10.
        Run("right 35");
        Assert.Equal(2, Get<PlayerMove>("Player").SaltosMaximos);
        Run("jump");
        Run("wait 10");
        Run("jump");
        Assert.Equal(10f, Get<Rigidbody2D>("Player").velocity.y);
    }

    [Fact]
    public void DashAfterThePickupPushesThenStops()
    {
        Level();
        Run("right dash");
        // Before the dash pickup a dash does nothing, not even its sound.
        Assert.Equal(0, Count("[sound] dash"));
        Run("right 80");
        Assert.True(Get<DashPlayer>("Player").DashActive);
        Run("wait 15");
        float x = Find("Player").transform.position.x;
        Run("left dash");
        Assert.Equal(1, Count("[sound] dash"));
        // A dash to the left sets the horizontal velocity to -20 at once.
        Assert.Equal(-20f, Get<Rigidbody2D>("Player").velocity.x);
        Run("wait 12");
        // After 12 waits the dash is over and the body is left fully still, yet it has travelled
        // more than 3 units left from x.
        Assert.Equal(0, Get<DashPlayer>("Player").isDashing);
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>("Player").velocity);
        Assert.True(x - Find("Player").transform.position.x > 3f);
    }

    [Fact]
    public void StrikesLowerHealthOnceEachHalfSecondAndDestroy()
    {
        Level();
        var colossus = Get<Entity1>("Colossus");
        // With the colossus 1.6 ahead, one strike takes health to 20; the next at 6.6 with the
        // player at 5 keeps the same 1.6 gap and takes it to 10.
        Put("Colossus", 1.6f);
        Run("attack");
        Assert.Equal(20, Field<int>(colossus, "health_"));
        Put("Player", 5);
        Run("wait 1");
        Assert.True(Get<PlayerAttack>("Player").playerCanAttack);
        Put("Colossus", 6.6f);
        Run("attack");
        Assert.Equal(1, Count("[sound] frus"));
        Assert.Equal(10, Field<int>(colossus, "health_"));
        // An immediate second strike must not land, so health stays 10 until the wait of 25 has
        // passed.
        Run("attack");
        Assert.Equal(10, Field<int>(colossus, "health_"));
        Run("wait 25");
        Run("attack");
        Assert.Null(Find("Colossus"));
        Assert.Equal(1, Count("[destroyed] Colossus"));
    }

    [Fact]
    public void AHitLowersHpHidesAnIconAndHurtsForAWhile()
    {
        Level();
        // From 3 hp, one point of damage leaves 2, which hides the third icon and keeps the
        // second.
        Stats.takeDamage(1);
        Run("wait 1");
        Assert.Equal(2, Stats.current_hp_);
        Assert.Equal(1, Count("[sound] dolor"));
        Assert.False(Find("HP3").activeInHierarchy);
        Assert.True(Find("HP2").activeInHierarchy);
        Assert.Equal("Hurt", Get<Animator>("Player").stateName);
        // The hurt state must last through 21 waits and be over after 31.
        Run("wait 20");
        Assert.Equal("Hurt", Get<Animator>("Player").stateName);
        Run("wait 10");
        Assert.Equal("Idle", Get<Animator>("Player").stateName);
    }

    [Fact]
    public void HealRestoresHpIconsAndClearsTheFade()
    {
        Level();
        // The wait of 60 first lets the opening fade finish, so the fade alpha checked at the end
        // is the heal's doing.
        Run("wait 60");
        Stats.takeDamage(1);
        Run("wait 1");
        Stats.takeDamage(1);
        Run("wait 1");
        // Two hits from 3 hp leave one icon shown; moving the player to x 36 heals back to 3 and
        // clears the fade.
        Assert.Equal(1, Host.IconsShown(Stats));
        Put("Player", 36);
        Run("wait 1");
        Assert.Equal(3, Stats.current_hp_);
        Assert.Equal(3, Host.IconsShown(Stats));
        Assert.Equal(0f, Get<Image>("Fade").color.a);
    }

    [Fact]
    public void PickupsShowWhatWasObtainedAndTheLastLeadsOn()
    {
        Level();
        Run("right 30");
        Assert.Equal(1, Count("[log] Obtained the double jump"));
        Assert.False(Get<SpriteRenderer>("Pickup double jump").enabled);
        var shown = Get<SpriteRenderer>("Obtained double jump");
        Assert.True(shown.enabled);
        // The obtained sign is fading, so its alpha must be strictly between full and none.
        Assert.InRange(shown.color.a, 0.01f, 0.99f);
        Run("wait 200");
        Assert.False(shown.enabled);
        // The last pickup at x 40 loads the boss scene and plays its encounter sound.
        Put("Player", 40);
        Run("wait 1");
        Assert.Equal("Boss", Scene);
        Assert.Equal(1, Count("[sound] encuentro"));
    }

    [Fact]
    public void FadeInDarkenOnHitsAndBackToMenuAfterDeath()
    {
        Level();
        var fade = Get<Image>("Fade");
        // The level opens nearly black and is clear after 60 waits.
        Assert.True(fade.color.a > 0.9f);
        Run("wait 60");
        Assert.Equal(0f, fade.color.a);
        Stats.takeDamage(1);
        Run("wait 1");
        // After one hit from 3 hp the fade holds at 0.25; the next two points take hp to 0, which
        // darkens fully and plays the death sound while still in the level, then returns to the
        // menu 30 waits later.
        Assert.Equal(0.25f, fade.color.a, 3);
        Stats.takeDamage(2);
        Run("wait 100");
        Assert.Equal("Level", Scene);
        Assert.True(fade.color.a >= 1f);
        Assert.Contains("[sound] olvido", Engine.log);
        Run("wait 30");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void ThePitCostsOneHpAndRespawns()
    {
        Level();
        // With the archer moved to x -5 and the player dropped over the pit at x 31, y 2, the fall
        // costs one hp, 3 to 2, and the player reappears at x 27 on the floor at y 1.
        Put("Archer", -5);
        Put("Player", 31, 2);
        Run("wait 60");
        Assert.Equal(2, Stats.current_hp_);
        Assert.Equal(27f, Find("Player").transform.position.x, 2);
        Assert.Equal(1f, Find("Player").transform.position.y, 2);
    }

    [Fact]
    public void TheCameraFollowsXWithinItsLimits()
    {
        Level();
        Run("right 40");
        Transform camera = Find("Camera").transform;
        // The camera may lag the player by up to 0.11 on x but keeps y fixed at -3.87.
        Assert.InRange(camera.position.x, Find("Player").transform.position.x - 0.11f, Find("Player").transform.position.x);
        Assert.Equal(-3.87f, camera.position.y);
        Run("left 80");
        Assert.True(Find("Player").transform.position.x < -0.15f);
        // Walking left past -0.15 leaves the camera at that limit.
        Assert.Equal(-0.15f, camera.position.x);
    }

    [Fact]
    public void EnemiesIdleWalkBothWaysAndTurnAtALedge()
    {
        Level();
        Put("Player", -8);
        Put("Archer", 28);
        // xDir set to 1 starts the archer walking right, toward the ledge it must turn back from.
        Find("Archer").GetComponent<status_machine>().xDir = 1;
        // last starts at 14, the x the first colossus reading is compared with.
        float last = 14, archerMost = 0;
        int left = 0, right = 0, still = 0;
        for (int i = 0; i < 1500; i++)
        {
            Run("wait 1");
            float x = Find("Colossus").transform.position.x;
            if (x < last) left++; else if (x > last) right++; else still++;
            last = x;
            // Over the first 400 waits the archer reaches between 28 and 28.5 before turning, and
            // by the end it is back below 27.
            if (i < 400) archerMost = System.Math.Max(archerMost, Find("Archer").transform.position.x);
        }
        // The colossus must have moved left, moved right and stood still more than 50 times each.
        Assert.True(left > 50 && right > 50 && still > 50, $"{left} {right} {still}");
        Assert.InRange(archerMost, 28f, 28.5f);
        Assert.True(Find("Archer").transform.position.x < 27f);
    }

    [Fact]
    public void TheColossusFacesChargesStrikesAndPatrolsAgain()
    {
        Level();
        Put("Player", 12);
        var machine = Get<status_machine>("Colossus");
        var animator = Get<Animator>("Colossus");
        Run("wait 1");
        Assert.Equal(status_machine.EnemyState.attack, machine.CurrentStatus);
        // RotateLeft is compared with the == of Vector3, which allows a tiny difference.
        Assert.Equal(machine.RotateLeft, machine.transform.eulerAngles);
        // Waits up to 60 times for the strike, which must have cost one hp.
        for (int i = 0; i < 60 && !animator.GetBool("attacking"); i++) Run("wait 1");
        Assert.Equal(2, Stats.current_hp_);
        Put("Player", -8);
        Run("wait 30");
        Assert.Equal(status_machine.EnemyState.patrol, machine.CurrentStatus);
    }

    [Fact]
    public void TheArcherShootsTowardThePlayer()
    {
        Level();
        Put("Player", 22);
        Run("wait 1");
        Assert.Equal(Get<status_machine>("Archer").RotateLeft, Find("Archer").transform.eulerAngles);
        // The arrow spawned toward a player on the left must fly along Vector2.left.
        Assert.Equal(Vector2.left, Get<arrow>("Arrow(Clone)").Dir);
        Run("wait 25");
        Assert.Equal(2, Stats.current_hp_);
        Assert.Equal(1, Count("[destroyed] Arrow(Clone)"));
    }

    [Fact]
    public void TouchingTheColossusStopsItAndPushesThePlayer()
    {
        Level();
        Put("Player", 12);
        Run("wait 30");
        Put("Player", 13);
        Run("wait 1");
        // Touching the colossus zeroes its velocity, restarts its charge timer, logs a push and
        // sends the player back below x 12 within 10 waits.
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>("Colossus").velocity);
        Assert.True(Get<colossus_attack>("Colossus").ChargeTimer < 0.03f);
        Assert.Contains("[log] Push to left", Engine.log);
        Run("wait 10");
        Assert.True(Find("Player").transform.position.x < 12f);
    }

    [Fact]
    public void TouchingTheColossusCostsOneHp()
    {
        Level();
        Put("Player", 13);
        Run("wait 1");
        Assert.Equal(2, Stats.current_hp_);
        Assert.Equal(1, Count("[sound] dolor"));
    }

    [Fact]
    public void TheBossFacesWalksAndAttacks()
    {
        Host.Start();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Boss");
        Run("wait 60");
        // The boss must have turned and walked left of 9.5 within 60 waits.
        Assert.Equal(Vector3.zero, Find("Boss").transform.localEulerAngles);
        Assert.True(Find("Boss").transform.position.x < 9.5f);
        Put("Player", Find("Boss").transform.position.x - 2);
        var animator = Get<Animator>("Boss");
        for (int i = 0; i < 10 && animator.stateName != "Attack"; i++) Run("wait 1");
        // Placed 2 units left of the boss, the player loses one hp to its attack, then
        // specialDamage more to the deadly move.
        Assert.Equal(2, Stats.current_hp_);
        for (int i = 0; i < 60 && animator.stateName != "Deadly"; i++) Run("wait 1");
        Assert.Equal(2 - Get<BossWeapon>("Boss").specialDamage, Stats.current_hp_);
    }

    [Fact]
    public void EachEffectPlaysItsClipAndWalkingPlaysSteps()
    {
        Level();
        // attack plays frus and walk plays pasos; the other names play the clip of the same name.
        foreach (string name in new[] { "attack", "walk", "dash", "SALTO", "dolor", "olvido", "encuentro" })
            Sounds.PlaySounds(name);
        // The whole sound log must equal this list, so the level must have logged no sound before
        // these calls.
        Assert.Equal(new[] { "frus", "pasos", "dash", "SALTO", "dolor", "olvido", "encuentro" },
            Engine.log.Where(l => l.StartsWith("[sound]")).Select(l => l.Substring(8)));
        Run("right 40");
        // Walking right 40 must repeat the step sound at least 4 times.
        Assert.True(Count("[sound] pasos") >= 4);
    }
}
