/*
 * Checks what the enemies and friendly soldiers do once a battle is under way. It covers how many
 * spawn per level, how the ship, plane, paratroopers and tank move, shoot and die, and what
 * scores, money and unlocks follow. Fight enters the battle and fires the first shot, which sends
 * in the wave; cases needing the scene before the wave call Battle instead. A shot is detected
 * through the muzzle-flash renderer that Flash returns. Because outcomes depend on navigation and
 * Game's seeded randomness, Until waits with generous limits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The enemies' side of the battle, from the first shot on.
public class EnemyTests : Game
{
    void Fight(params string[] saved)
    {
        Battle(saved);
        Run("click BFire", "wait 0.1");
    }

    /// <summary>
    /// The result is copied into an array, so a count or index taken here does not change as
    /// enemies are later destroyed.
    /// </summary>
    static GameObject[] Enemies(string name) { return GameObject.FindGameObjectsWithTag("AEnemy").Where(e => e.name == name).ToArray(); }
    static MeshRenderer Flash(GameObject go) { return go.transform.FindChild("ShootEffect").GetComponent<MeshRenderer>(); }

    [Theory]
    [InlineData(1, 3, 40)]
    [InlineData(11, 5, 55)]
    [InlineData(31, 6, 104)]
    public void TheShipCarriesMoreAndTougherSoldiersAtHigherLevels(int level, int soldiers, int life)
    {
        // The saved blockIDMap1 picks the map 1 level: 1 gives 3 soldiers with 40 hit points, 11
        // gives 5 with 55, and 31 gives 6 with 104.
        Fight("blockIDMap1=" + level);
        Assert.Equal(soldiers, Enemies("Person(Clone)").Length);
        // The person count runs two above the soldiers aboard, for example 5 for the 3 of level 1.
        Assert.Equal(soldiers + 2, Level.theLevel.enemyNumPersonNow);
        Assert.Equal(life, Enemies("Person(Clone)")[0].GetComponent<EnemyDamageReceiver>().hitPoints);
    }

    [Fact]
    public void TheShipLandsItsSoldiersPastZMinus26AndSailsBackEightSecondsLater()
    {
        Fight("blockIDMap1=4");
        var ship = Find("Ship(Clone)").transform;
        Assert.Equal(4, Enemies("Person(Clone)").Length);
        // Level 4 puts 4 soldiers aboard. The ship's Box child goes once the ship stops, with z
        // between -26 and -25.8.
        Assert.True(Until(() => ship.FindChild("Box") == null, 12));
        Assert.InRange(ship.position.z, -26, -25.8f);
        Run("wait 0.5");
        foreach (var soldier in Enemies("Person(Clone)"))
        {
            // Half a second after landing, every soldier has moved under personParent with
            // navigation on.
            Assert.Equal("personParent", soldier.transform.parent.name);
            Assert.True(soldier.GetComponent<NavMeshAgent>().enabled);
        }
        var landed = ship.position;
        // The ship stays put 7.9 seconds after Box goes and has moved toward lower z by 8.1
        // seconds. The Transform turns false once the ship is destroyed, within 15 seconds.
        Run("wait 7.4");
        Assert.Equal(landed, ship.position);
        Run("wait 0.2");
        Assert.True(ship.position.z < landed.z);
        Assert.True(Until(() => !ship, 15));
    }

    [Fact]
    public void LandedSoldiersTakeCoverTurnToTheirTargetsAndShootThePlayerOrAFriend()
    {
        Fight();
        // After 11 seconds the first soldier has landed. Within 30 more seconds it fires while
        // standing or crouching, at the end of its path.
        Run("wait 11");
        var soldier = Enemies("Person(Clone)")[0];
        Assert.True(Until(() => Flash(soldier).enabled, 30));
        var animator = soldier.GetComponent<Animator>();
        Assert.True(animator.GetBool("stand") || animator.GetBool("crouch"));
        Assert.Equal(0, soldier.GetComponent<NavMeshAgent>().remainingDistance);
        var fire = soldier.GetComponent<EenmyPerson>().theFirePositionTransform;
        var targets = GameObject.FindGameObjectsWithTag("friend").Select(f => f.GetComponent<Friend>().shootTargetTransform.position)
            .Append(Find("theTarget").transform.position);
        // Its fire point must face, within 25 degrees on the horizontal plane, some friend's shoot
        // target or the player's target object.
        Assert.Contains(targets, t => Vector2.Angle(new Vector2(t.x - fire.position.x, t.z - fire.position.z), new Vector2(fire.forward.x, fire.forward.z)) < 25);
        // Up to 60 seconds for a shot to take health and write its hit line to the captured error
        // stream.
        Assert.True(Until(() => Health < 100 && log.ToString().Contains("hit by enemy damage="), 60));
    }

    [Fact]
    public void AnEnemyShotHitsOnlyWhenMeantToUnderTheHitChanceAndNotATargetThatIsGone()
    {
        Battle();
        var person = Level.theLevel.ship.GetComponent<Ship>().enemyPerson[0];
        // A soldier made straight from the ship's prefab gets one frame to start, then is driven
        // by calling EnemyShoot directly.
        var shoot = ((GameObject)UnityEngine.Object.Instantiate(person, new Vector3(0, 0, -5), Quaternion.identity)).GetComponent<EnemyShoot>();
        Run("wait 0");
        shoot.SetDamage(10);
        shoot.SetHitPercentage(100);
        // Attack(false) does nothing even at 100% hit chance. Attack(true) takes the set 10, and
        // at 0% takes nothing.
        shoot.Attack(false);
        Assert.Equal(100, Health);
        shoot.Attack(true);
        Assert.Equal(90, Health);
        shoot.SetHitPercentage(0);
        shoot.Attack(true);
        Assert.Equal(90, Health);
        shoot.SetHitPercentage(100);
        shoot.SetDamage(30);
        // Aimed at FriendL, a 30-damage shot kills that friend, which is removed within 2.1
        // seconds. A shot at the target that is gone leaves the player at 90.
        shoot.ChangeShootTarget(Find("FriendL").GetComponent<Friend>().shootTargetTransform);
        shoot.Attack(true);
        Run("wait 2.1");
        Assert.Null(Find("FriendL"));
        shoot.Attack(true);
        Assert.Equal(90, Health);
    }

    [Fact]
    public void AKilledSoldierScoresOneHundredOrOneHundredFiftyForAHitOverAThousandAndIsRemovedAfterFiveSeconds()
    {
        Fight();
        // Taken before any death, so the dead can be checked after removal.
        var soldiers = Enemies("Person(Clone)");
        // Level 1 has 3 soldiers and a count of 5. 60 damage kills one for 100 points and drops
        // the count to 4.
        Run("send Person(Clone) ApplyDamagePlayer 60", "wait 0");
        Assert.Equal("100", Get<UILabel>("Score").text);
        Assert.Equal("+100$", Get<UILabel>("l1").text);
        Assert.Equal(4, Level.theLevel.enemyNumPersonNow);
        // A single 1001 hit pays 150, giving a score of 100 + 150 = 250.
        soldiers[1].SendMessage("ApplyDamagePlayer", 1001f);
        Run("wait 0");
        Assert.Equal("250", Get<UILabel>("Score").text);
        Assert.Equal("+150$", Get<UILabel>("l3").text);
        // The dead are still there at 4.8 seconds and gone at 5.0 seconds.
        Run("wait 4.8");
        Assert.True(soldiers[0]);
        Run("wait 0.2");
        Assert.False(soldiers[0] || soldiers[1]);
    }

    [Fact]
    public void APlaneFliesInDropsWhatItCarriesSpeedsUpAndComesBackPastFortyWithItsLifeLeftUntilShotDown()
    {
        Fight();
        var plane = Find("Plane(Clone)").transform;
        // Hit on its way in, the plane still moves 1.5 per 0.1 seconds (15 a second). Past z = -10
        // it moves 4.5 (45 a second).
        Run("send Plane(Clone) ApplyDamagePlayer 30");
        float z = plane.position.z;
        Run("wait 0.1");
        Assert.Equal(z + 1.5f, plane.position.z, 1);
        Assert.True(Until(() => plane.position.z > -10, 5));
        z = plane.position.z;
        Run("wait 0.1");
        Assert.Equal(z + 4.5f, plane.position.z, 1);
        // The plane drops one to three things, paratroopers or a medikit, and only paratroopers
        // add to the enemy total of 5.
        int drops = Enemies("FlyPerson(Clone)").Length + (Find("Medikit(Clone)") != null ? 1 : 0);
        Assert.InRange(drops, 1, 3);
        Assert.Equal(5 + Enemies("FlyPerson(Clone)").Length, Level.theLevel.enemyNumTotalNow);
        int alive = Level.theLevel.enemyNumPersonNow;
        // Within a frame of the first plane's removal, a new Plane(Clone) appears with 46 hit
        // points, and the person count is unchanged.
        Assert.True(Until(() => !plane, 5));
        Run("wait 0");
        var back = Find("Plane(Clone)");
        Assert.Equal(46, back.GetComponent<EnemyDamageReceiver>().hitPoints);
        Assert.Equal(alive, Level.theLevel.enemyNumPersonNow);
        int sent = Level.theLevel.enemyNumTotalNow;
        // Past z = 0 on its way back, the plane adds no enemies. 46 damage then kills it for 400,
        // with an explosion, and removes it within 0.1 seconds.
        Assert.True(Until(() => back.transform.position.z > 0, 10));
        Assert.Equal(sent, Level.theLevel.enemyNumTotalNow);
        Run("send Plane(Clone) ApplyDamagePlayer 46", "wait 0");
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Equal("+400$", Get<UILabel>("l5").text);
        Assert.Equal("400", Get<UILabel>("Score").text);
        Run("wait 0.1");
        Assert.False(back);
    }

    [Fact]
    public void AParatrooperFallsToTheBeachJoinsTheFightAndIsRemovedFourSecondsAfterDeath()
    {
        Fight();
        // A paratrooper appears within 10 seconds and falls about 4 units a second. Its Enemy_fly
        // child goes on landing, within 5 seconds, with navigation on.
        Assert.True(Until(() => Find("FlyPerson(Clone)") != null, 10));
        var trooper = Find("FlyPerson(Clone)");
        float y = trooper.transform.position.y;
        Run("wait 1");
        Assert.Equal(y - 4, trooper.transform.position.y, 1);
        Assert.True(Until(() => trooper.transform.FindChild("Enemy_fly") == null, 5));
        Assert.True(trooper.GetComponent<NavMeshAgent>().enabled);
        var animator = trooper.GetComponent<Animator>();
        // The shoot flag is set within 20 seconds and cleared the next frame, so it marks one
        // shot.
        Assert.True(Until(() => animator.GetBool("shoot"), 20));
        Run("wait 0");
        Assert.False(animator.GetBool("shoot"));
        // 100 damage kills the paratrooper; it still exists 3.9 seconds later and is gone by 4.1
        // seconds.
        trooper.SendMessage("ApplyDamagePlayer", 100f);
        Run("wait 3.9");
        Assert.True(trooper);
        Run("wait 0.2");
        Assert.False(trooper);
    }

    [Fact]
    public void TheTankDrivesStopsTurnsAndFiresAndIsRemovedFourSecondsAfterItIsDestroyed()
    {
        Fight();
        var tank = Find("Tank(Clone)");
        // The tank fires only with no path left. 1000 damage kills it for 300 points, and it is
        // removed between 3.9 and 4.1 seconds later.
        Assert.True(Until(() => Flash(tank).enabled, 30));
        Assert.Equal(0, tank.GetComponent<NavMeshAgent>().remainingDistance);
        Run("send Tank(Clone) ApplyDamagePlayer 1000", "wait 3.9");
        Assert.Equal("300", Get<UILabel>("Score").text);
        Assert.True(tank);
        Run("wait 0.2");
        Assert.False(tank);
    }

    [Fact]
    public void FriendsRunToTheirSpotsFireAtTheEnemyAndAKilledFriendIsReplacedFromItsSide()
    {
        // No shot is fired: the friends move and fire before any wave is sent.
        Battle();
        var spot = new Vector3(10.818f, 3.038f, 21.17f);
        var friend = Find("FriendL");
        Assert.True(Until(() => Flash(friend).enabled, 20));
        // FriendL is within 0.2 units of this spot by its first flash.
        Assert.True(Vector3.Distance(friend.transform.position, spot) < 0.2f);
        Run("wait 1");
        Vector3 aim = Find("friendFirePos").transform.position - friend.transform.position;
        // A second later it faces friendFirePos to within one degree horizontally.
        Assert.True(Vector2.Angle(new Vector2(aim.x, aim.z), new Vector2(friend.transform.forward.x, friend.transform.forward.z)) < 1);
        // 30 damage kills FriendL. A Friend(Clone) appears the same frame near x = 12 and reaches
        // the same spot within 3 seconds. The dead friend is removed within 2 seconds.
        Run("send FriendL ApplyDamagePlayer 30", "wait 0");
        var newFriend = Find("Friend(Clone)");
        Assert.Equal(12, newFriend.transform.position.x, 1);
        Assert.True(Until(() => Vector3.Distance(newFriend.transform.position, spot) < 0.2f, 3));
        Run("wait 2");
        Assert.Null(Find("FriendL"));
    }

    [Fact]
    public void WhenThePlayerDiesTheSoldiersAndTheTankStopShooting()
    {
        Fight();
        // 14 seconds in, 100 damage kills the player. From 0.4 seconds later, no soldier or tank
        // flash turns on for 2.5 seconds, so Until must return false.
        Run("wait 14", "send Player ApplyDamage 100", "wait 0.4");
        var flashes = Enemies("Person(Clone)").Append(Find("Tank(Clone)")).Select(Flash).ToArray();
        Assert.False(Until(() => flashes.Any(f => f.enabled), 2.5f));
    }

    [Theory]
    [InlineData(1, "1", 2)]
    [InlineData(5, "2", 5)]
    [InlineData(45, "45", 45)]
    public void WithNoEnemyLeftTheNextLevelIsUnlockedAtMost45AndTheScoreAddedToTheMapTotal(int saved, string level, int unlocked)
    {
        // Starts on the welcome screen rather than using Battle, so a level button can be clicked
        // by its number between the two BPlay clicks.
        Start("blockIDMap1=" + saved, "total1=1000");
        Run("click BPlay", "wait 0.1", "click " + level, "click BPlay", "wait 0", "click BFire", "wait 0.1");
        Assert.Equal("Sea", Engine.sceneName);
        // 5000 damage to every AEnemy ends the level; the score is read before the return.
        foreach (var enemy in GameObject.FindGameObjectsWithTag("AEnemy")) enemy.SendMessage("ApplyDamagePlayer", 5000f);
        int score = int.Parse(Get<UILabel>("Score").text);
        Run("wait 0.2");
        Assert.Equal("SniperMenu", Engine.sceneName);
        Assert.True(MyDefine.isBack);
        // From these rows: saved 1 playing 1 unlocks 2, saved 5 playing 2 keeps 5, and saved 45
        // playing 45 stays at the cap of 45. The score adds to total1, shows as Score1, and the
        // rate panel is up.
        Assert.Equal(unlocked, PlayerPrefs.GetInt("blockIDMap1"));
        Assert.Equal(1000 + score, PlayerPrefs.GetInt("total1"));
        Assert.Equal((1000 + score).ToString(), Get<UILabel>("Score1").text);
        Assert.NotNull(Find("BRate"));
        Assert.True(Find(unlocked.ToString()).transform.FindChild("Unlock").GetComponent<UISprite>().enabled);
    }
}
