/*
 * Drives the scene with the Play helpers and checks how props and enemies react, reading the notes
 * counted by Saw, object positions and the UI text. Hold advances time while holding the named
 * inputs. WalkToPart brings the player up to the melee enemy and the gunner. Clearing Engine.notes
 * before a section makes the later Saw counts refer to that section alone. The assertions depend
 * on exact hold durations, so changing one moves events into or out of a checked window.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    [Fact]
    public void ShotsBreakPropsAndKillEnemiesOnceForScoreAndAberration()
    {
        // A 0.04 s push up on the aim stick fires one shot. The crate hides at once, but both
        // destruction sounds only arrive within the next 0.6 s.
        Hold(0.04f, "VerticalOrientation=1");
        Assert.Equal(1, Saw("hide Crate"));
        // The crate plays two particle notes, while the death below plays three.
        Assert.Equal(2, Saw("particles CrateParticles"));
        Hold(0.6f);
        Assert.Equal(1, Saw("sound Destruction1"));
        Assert.Equal(1, Saw("sound Destruction2"));

        WalkToPart();
        // Cleared here so the BloodSound, Alive, Dead and DeathZone counts below belong to this
        // kill only.
        Engine.notes.Clear();
        var enemy = GameObject.FindGameObjectWithTag("Enemy");
        AimAt(enemy.transform);
        // The first kill gives 10 points and sets the aberration to 0.01. The gunner's kill below
        // raises it to 0.02, so each kill adds 0.01.
        Assert.Equal("10", Shown("PlayerScoreText"));
        Assert.Equal(0.01f, GameScene.aberration.intensity.value, 4);
        // The dead enemy loses its collider and its navigation speed drops to 0.
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Assert.Equal(0, enemy.GetComponent<EnemyPunch>()._nav.speed);
        foreach (var seen in new[] { "sound BloodSound", "hide Alive", "show Dead", "hide DeathZone" }) Assert.Equal(1, Saw(seen));
        Assert.Equal(3, Saw("particles DeathParticles"));
        Hold(0.6f);
        // Shooting the body again leaves the score at 10 and BloodSound at one, so a kill is
        // counted once.
        AimAt(enemy.transform);
        Assert.Equal("10", Shown("PlayerScoreText"));
        Assert.Equal(1, Saw("sound BloodSound"));

        var gunner = GameObject.FindGameObjectWithTag("EnemyGun");
        // Walking right for 2.4 s and then standing for 0.6 s brings the gunner within reach. Its
        // kill adds 20, so the score goes from 10 to 30, and its rifle hides.
        Hold(2.4f, "Horizontal=1");
        Hold(0.6f);
        AimAt(gunner.transform);
        Assert.Equal("30", Shown("PlayerScoreText"));
        Assert.Equal(0.02f, GameScene.aberration.intensity.value, 4);
        Assert.Equal(1, Saw("hide Rifle"));
    }

    [Fact]
    public void MeleeEnemyChasesWithinRangePunchesCloseUpAndItsZoneKills()
    {
        WalkToPart();
        var enemy = GameObject.FindGameObjectWithTag("Enemy").transform;
        Hold(0.5f);
        // After 0.5 s standing still, the melee enemy is still at (10, 0, 7).
        Assert.Equal(new Vector3(10, 0, 7), enemy.position);
        // Walking up for 0.6 s brings the player in range. The enemy then moves (z drops below
        // 6.5) and plays the running punch.
        Hold(0.6f, "Vertical=1");
        Hold(0.2f);
        Assert.True(enemy.position.z < 6.5f);
        Assert.Equal(1, Saw("anim EnemyPunch Ennemy_Punch_Running"));
        Assert.Equal(0, Manager._deathNumbers);
        // Over the next 1.5 s it strikes. The hit counts one death and puts the player back at the
        // origin.
        Hold(1.5f);
        Assert.Equal(1, Saw("anim EnemyPunch Ennemy_Punch_Frappe"));
        Assert.Equal(1, Manager._deathNumbers);
        Assert.Equal(Vector3.zero, Player.position);
    }

    [Fact]
    public void RangedEnemyIdlesChasesAndFiresThenStandsAndBulletsEndAtTheWall()
    {
        WalkToPart();
        var gunner = GameObject.FindGameObjectWithTag("EnemyGun").transform;
        // The Idle animation is noted twice before anything is held.
        Assert.Equal(2, Saw("anim EnemyGunner EnnemyGun - Idle"));
        Engine.notes.Clear();
        Hold(0.5f);
        Assert.Equal(new Vector3(40, 0, -6), gunner.position);

        while (Saw("spawn Bullet(Clone)") == 0) Hold(0.02f, "Horizontal=1");
        // The loop stops on the first bullet's spawn frame. By then the gunner has switched to
        // RunAndShoot and stands 15 to 20 units from the player.
        Assert.Equal(1, Saw("anim EnemyGunner EnnemyGun - RunAndShoot"));
        Assert.InRange(Vector3.Distance(gunner.position, Player.position), 15, 20);
        Hold(0.02f, "Horizontal=1");
        var bullet = GameObject.Find("Bullet(Clone)").transform;
        var target = GameObject.FindGameObjectWithTag("PlayerTarget").transform;
        // One frame after it spawns, the bullet heads at PlayerTarget within a dot of 0.99, about
        // 8 degrees.
        Assert.True(Vector3.Dot((target.position - bullet.position).normalized, bullet.forward) > 0.99f);
        // Within 1 s it hits, is destroyed and spawns one BulletParticles.
        Hold(1);
        Assert.Equal(1, Saw("destroy Bullet(Clone)"));
        Assert.Equal(1, Saw("spawn BulletParticles(Clone)"));

        Hold(1.8f, "Horizontal=1");
        Vector3 standing;
        // Samples every 0.1 s until two samples match, meaning the gunner has stopped.
        do { standing = gunner.position; Hold(0.1f); } while (standing != gunner.position);
        // It stood as soon as it came within 10, short of where it last saw the player.
        Assert.InRange(Vector3.Distance(gunner.position, Player.position), 5, 10);
        // Over the next 3 s it stays where it stopped yet fires again, and at least one hit effect
        // is destroyed.
        int fired = Saw("spawn Bullet(Clone)");
        Hold(3);
        Assert.Equal(standing, gunner.position);
        Assert.True(Saw("spawn Bullet(Clone)") > fired);
        Assert.True(Saw("destroy BulletParticles(Clone)") >= 1);

        // A clear line: the player steps back, the enemy follows away from the wall, and the last bullet,
        // fired just before the enemy dies, flies on and is gone 4 s later.
        Hold(2, "Horizontal=-1");
        Engine.notes.Clear();
        while (Saw("spawn Bullet(Clone)") == 0) Hold(0.02f);
        // It is killed just after a bullet spawns. That bullet still exists at 3.9 s and is gone
        // by 4.0 s without spawning BulletParticles.
        AimAt(gunner);
        Hold(3.9f);
        Assert.True(GameObject.Find("Bullet(Clone)") != null);
        Hold(0.1f);
        Assert.True(GameObject.Find("Bullet(Clone)") == null);
        Assert.Equal(0, Saw("spawn BulletParticles(Clone)"));
    }

    [Fact]
    public void ABulletHidesAPropInItsWay()
    {
        WalkToPart();
        Hold(3.2f, "Horizontal=1");
        var gunner = GameObject.FindGameObjectWithTag("EnemyGun").transform;
        var holder = Parts[0].transform.Find("CrateHolder");
        // The crate holder is moved onto the line from gunner to player, 1.5 units out from the
        // gunner, so the next bullet meets it first.
        holder.position = gunner.position + (Player.position - gunner.position).normalized * 1.5f;
        Engine.notes.Clear();
        Hold(1.5f);
        // One bullet hides the crate, spawns one burst and is destroyed.
        Assert.Equal(1, Saw("hide Crate"));
        Assert.Equal(1, Saw("spawn BulletParticles(Clone)"));
        Assert.Equal(1, Saw("destroy Bullet(Clone)"));
    }

    [Fact]
    public void SimpleEnemyGunMovesStraightInAndPropsFaceThePlayer()
    {
        var simple = GameObject.Find("SimpleEnemyGun").transform;
        Hold(1);
        // After 1 s, x is within 0.1 of -90.
        Assert.InRange(simple.position.x, -90.1f, -89.9f);
        Hold(9);
        // After 10 s in all, it is 19.8 to 20 units from the player.
        Assert.InRange(Vector3.Distance(simple.position, Player.position), 19.8f, 20);
        Hold(1, "Horizontal=1", "Vertical=1");
        // Moving diagonally for 1 s pulls it off the z = 0 line.
        Assert.True(simple.position.z > 0.1f, "it follows the player off the z = 0 line");
        // Statue and Sign must face the player within a dot of 0.999.
        foreach (var prop in new[] { "Statue", "Sign" }.Select(n => GameObject.Find(n).transform))
            Assert.True(Vector3.Dot(prop.forward, (Player.position - prop.position).normalized) > 0.999f);
    }
}
