/*
 * Each test starts a level through the shared Level helper, places objects with Put, advances play
 * with wait commands, and then reads the game's own fields or counts matching entries in the
 * engine log. Sound and log entries show that an action happened, so their counts show how often a
 * rule fired. The base class's Dispose also fails any test whose log holds an error entry.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the game's play rests on, where a fault would hide.</summary>
public class RuleTests : Play
{
    [Fact]
    public void DashWaitsStartDashTimeAfterThePickupAndAfterEachDash()
    {
        Level();
        Put("Player", 7);
        Run("wait 1");
        // A dash one wait after reaching x 7 is expected to make no dash sound yet.
        Run("left dash");
        Assert.Equal(0, Count("[sound] dash"));
        Run("wait 15");
        Run("left dash");
        // Two dashes in a row yield one sound, so each dash restarts the wait.
        Run("left dash");
        Assert.Equal(1, Count("[sound] dash"));
        Run("wait 15");
        Run("left dash");
        Assert.Equal(2, Count("[sound] dash"));
    }

    [Fact]
    public void JumpsRefillOnlyOnLanding()
    {
        Level();
        Put("Player", 3);
        Run("wait 1");
        Run("jump");
        Run("wait 1");
        Run("jump");
        Run("wait 5");
        Run("jump");
        // After two jumps in the air, a third must not reach the full upward speed of 10.
        Assert.True(Get<Rigidbody2D>("Player").velocity.y < 9f);
        Run("wait 80");
        Run("jump");
        // After the long wait the player is expected to have landed, so a jump gives exactly 10
        // again.
        Assert.Equal(10f, Get<Rigidbody2D>("Player").velocity.y);
    }

    [Fact]
    public void HpOutsideTheIconsHidesNone()
    {
        Level();
        Stats.current_hp_ = 5;
        Run("wait 1");
        // Both 5 and -1 lie outside the three icons, and neither may hide one.
        Stats.current_hp_ = -1;
        Run("wait 1");
        Assert.Equal(3, Host.IconsShown(Stats));
    }

    [Fact]
    public void APickedUpItemCountsOnce()
    {
        Level();
        Stats.takeDamage(1);
        Put("Player", 36);
        Run("wait 1");
        Assert.Equal(3, Stats.current_hp_);
        // Leaving for x 38 and coming back checks that the heal taken at x 36 is not taken again.
        Put("Player", 38);
        Run("wait 1");
        Stats.takeDamage(1);
        Put("Player", 36);
        Run("wait 1");
        Assert.Equal(2, Stats.current_hp_);
        Assert.Equal(1, Count("[log] Obtained the heal"));
    }

    [Theory]
    [InlineData(1f, -1f)]
    [InlineData(-1f, 1f)]
    public void OffTheGroundAnEnemyTurnsBackOnce(float walking, float turned)
    {
        Level();
        Put("Archer", 31, 3);
        var machine = Get<status_machine>("Archer");
        // The archer, raised to y 3, starts walking the given way, and one wait must flip xDir and
        // its rotation exactly once.
        machine.xDir = walking;
        Run("wait 1");
        Assert.Equal(turned, machine.xDir);
        Assert.Equal(turned < 0 ? machine.RotateLeft : machine.RotateRight, machine.transform.eulerAngles);
    }

    [Fact]
    public void ThePlayerOnTheRightIsFacedAndChargedAndShotRightward()
    {
        Level();
        Put("Colossus", 10);
        Put("Player", 12);
        Run("wait 60");
        var colossus = Get<status_machine>("Colossus");
        Assert.Equal(colossus.RotateRight, colossus.transform.eulerAngles);
        Assert.True(colossus.EnemyRB.velocity.x > 0f);

        // The colossus is moved far off so that only the archer stands near the player.
        Put("Colossus", -5);
        Put("Archer", 20);
        Put("Player", 22);
        Run("wait 1");
        var archer = Get<status_machine>("Archer");
        Assert.Equal(archer.RotateRight, archer.transform.eulerAngles);
        Assert.Equal(Vector2.right, Get<arrow>("Arrow(Clone)").Dir);
    }

    [Fact]
    public void TheArcherShootsThreeArrowsAVolleyThenPatrols()
    {
        Level();
        Put("Player", 22);
        Run("wait 1");
        Put("Player", 5);
        // Over 160 waits, with the player back at x 5, the volley's three arrows must be
        // destroyed, the archer must be back on patrol, and the player must still have 3 hp.
        Run("wait 160");
        Assert.Equal(3, Count("[destroyed] Arrow(Clone)"));
        Assert.Equal(status_machine.EnemyState.patrol, Get<status_machine>("Archer").CurrentStatus);
        Assert.Equal(3, Stats.current_hp_);
    }
}
