/*
 * Drives the battle scene through host commands and checks zoom, spawning, damage, rewards,
 * healing and timed effects against scene objects and saved data. Every case enters through
 * Battle, which writes its key=value arguments as saved data, so a case can start with its own
 * money, gun or sensitivity. "wait" advances game time, so the numbers after it are the timings
 * under check. Many cases pair a wait just short of a deadline with one just past it.
 */
using UnityEngine;
using Xunit;

// The player's side of the battle (the scene "Sea"), reached from the menu's Play on map 1.
public class BattleTests : Game
{
    /// <summary>
    /// Zoom is read from the main camera's field of view: 60 unscoped, 45 with the AWP scope and 35
    /// with the AW50 scope in these cases.
    /// </summary>
    static float FieldOfView { get { return Get<Camera>("Main Camera").fieldOfView; } }

    [Fact]
    public void TheLevelTakesOutTheAWPAndShowsTheScopeButtonAfterTheTakeOutWithNoEnemyBeforeTheFirstShot()
    {
        Battle();
        // The aim button's collider stays off while the gun is taken out and is on within 1.1
        // seconds, so the scope cannot be entered before that.
        Assert.False(Get<BoxCollider>("MyAim").enabled);
        Run("wait 1.1");
        Assert.True(Get<BoxCollider>("MyAim").enabled);
        Assert.True(Find("MyAim").transform.FindChild("Background").GetComponent<UISprite>().enabled);
        Run("click MyAim");
        // Scoping the default gun gives 45 and the low-zoom overlay; with no shot fired, two more
        // seconds pass with no object tagged AEnemy.
        Assert.Equal(45, FieldOfView);
        Assert.True(Get<UISprite>("NearLow").enabled);
        Run("wait 2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("AEnemy"));
    }

    [Fact]
    public void AnEquippedAW50IsTheGunTakenOut()
    {
        // With gunType=4 saved, the AW50 is the gun: its scope gives 35 and the high-zoom overlay,
        // and its model is hidden while scoped.
        Battle("gunType=4");
        Run("wait 1.1", "click MyAim");
        Assert.Equal(35, FieldOfView);
        Assert.True(Get<UISprite>("NearHigh").enabled);
        Assert.False(Get<SkinnedMeshRenderer>("AW50Gun").enabled);
    }

    [Fact]
    public void TheFirstShotSendsInTheShipThePlaneAndTheTankOnce()
    {
        Battle();
        // One frame after the first shot, the fight flag is set and a ship, plane and tank exist.
        // The next frame brings the enemy total to 5, and a second shot leaves it at 5, so the
        // wave is sent once.
        Run("click BFire", "wait 0");
        Assert.True(MyDefine.isFightStart);
        Assert.NotNull(Find("Ship(Clone)"));
        Assert.NotNull(Find("Plane(Clone)"));
        Assert.NotNull(Find("Tank(Clone)"));
        Run("wait 0");
        Assert.Equal(5, Level.theLevel.enemyNumTotalNow);
        Run("click BFire", "wait 0.1");
        Assert.Equal(5, Level.theLevel.enemyNumTotalNow);
    }

    [Fact]
    public void TheScopeZoomsWithTheSliderSlowsTheDragAndStopsWithTheSavedSensitivity()
    {
        // RValue=0.2 is the saved drag sensitivity. While scoped, the fire button is gone, the
        // zoom slider shows and the gun and hand models are hidden.
        Battle("RValue=0.2");
        Run("wait 1.1", "click MyAim");
        Assert.True(Find("NearToFar").activeSelf);
        Assert.Null(Find("BFire"));
        Assert.False(Get<SkinnedMeshRenderer>("AWPGun").enabled || Get<SkinnedMeshRenderer>("AWPHand").enabled);
        // Slider value 1 gives the AWP's widest scope view, 45, and 0.8 gives 30; the drag that
        // follows happens at that zoom, which PlayerWeapons also keeps.
        Run("slide NearToFar 1");
        Assert.Equal(45, FieldOfView);
        Run("slide NearToFar 0.8", "drag RightControl 40 0");
        Assert.Equal(30, FieldOfView);
        Assert.Equal(30, PlayerWeapons.fieldOfView);
        var camera = Find("Main Camera").transform;
        // After a 40-unit drag while scoped, the yaw is 190. The same drag unscoped moves it to
        // 198, 8 degrees more. The third argument is the number of decimal places compared.
        Assert.Equal(190, camera.eulerAngles.y, 2);
        // A second click on the aim button leaves the scope, restoring 60, the fire button and the
        // gun model, and removing the slider.
        Run("click MyAim", "drag RightControl 40 0");
        Assert.Equal(60, FieldOfView);
        Assert.Equal(198, camera.eulerAngles.y, 2);
        Assert.NotNull(Find("BFire"));
        Assert.Null(Find("NearToFar"));
        Assert.True(Get<SkinnedMeshRenderer>("AWPGun").enabled && !Get<UISprite>("NearLow").enabled);
    }

    [Fact]
    public void FiringAndReloadingLeaveTheScopeAndNothingAimsWhileStopped()
    {
        Battle();
        // Firing takes the view out of the scope to 60, and FireEnd returns it to 45. After a
        // reload, FireEnd keeps 60.
        Run("wait 1.1", "click MyAim", "send Player FireStart");
        Assert.Equal(60, FieldOfView);
        Run("send Player FireEnd");
        Assert.Equal(45, FieldOfView);
        Run("send Player ReloadStartFunction");
        Assert.Equal(60, FieldOfView);
        Run("send Player FireEnd");
        Assert.Equal(60, FieldOfView);
        // With MyDefine.isStoped set, the aim button no longer scopes in.
        MyDefine.isStoped = true;
        Run("click MyAim");
        Assert.Equal(60, FieldOfView);
    }

    [Fact]
    public void AHitShowsTheLifeBarAndAKillRaisesScoreAndMoneyWithARisingCoinLabel()
    {
        // Starting from 50 money, the first 101 damage leaves the tank's life bar at half. The
        // second 101 kills it: score and coin label show 300, and saved money becomes 50 + 300 =
        // 350.
        Battle("money=50");
        Run("click BFire", "wait 0.1", "send Tank(Clone) ApplyDamagePlayer 101");
        Assert.True(Find("LifeBar").activeSelf);
        Assert.Equal(0.5f, Get<UISlider>("LifeBar").sliderValue, 2);
        Run("send Tank(Clone) ApplyDamagePlayer 101", "wait 0");
        Assert.Equal("300", Get<UILabel>("Score").text);
        Assert.Equal(350, PlayerPrefs.GetInt("money"));
        Assert.Equal("+300$", Get<UILabel>("l4").text);
        var coin = Find("l4").transform;
        // The coin label rises about 40 units in a second and is removed before 2.1 seconds have
        // passed.
        float y = coin.localPosition.y;
        Run("wait 1");
        Assert.Equal(y + 40, coin.localPosition.y, 0);
        Run("wait 1.1");
        Assert.Null(Find("l4"));
    }

    [Fact]
    public void AShotMedikitHealsThePlayerAndOneFallenBelowTheFloorIsGoneWithoutHealing()
    {
        Battle();
        // The medikit prefab is taken from the plane's component, so one can be placed without a
        // plane flying.
        var medikit = Level.theLevel.plane.GetComponent<PlaneMy>().flyMedicine;
        // 60 damage leaves 40 health. A medikit placed at height 5 is near 4 after a second.
        // Shooting it removes it and restores 100.
        Run("send Player ApplyDamage 60");
        Object.Instantiate(medikit, new Vector3(0, 5, 0), Quaternion.identity);
        Run("wait 1");
        Assert.Equal(4, Find("Medikit(Clone)").transform.position.y, 1);
        Run("send Medikit(Clone) ApplyDamagePlayer", "wait 0");
        Assert.Equal(100, Health);
        Assert.Null(Find("Medikit(Clone)"));
        // Placed at height 1, the medikit is gone within 1.2 seconds without being shot, and
        // health stays 40.
        Run("send Player ApplyDamage 60");
        Object.Instantiate(medikit, new Vector3(0, 1, 0), Quaternion.identity);
        Run("wait 1.2");
        Assert.Null(Find("Medikit(Clone)"));
        Assert.Equal(40, Health);
    }

    [Fact]
    public void ABombExplodesOnLandingHurtingEnemiesWithinNineByDistanceAndThePlayerWithinFour()
    {
        Battle();
        var person = Level.theLevel.ship.GetComponent<Ship>().enemyPerson[0];
        // On the ground plane, these soldiers stand 3 and exactly 9 units from the bomb's target
        // point (0, 27).
        var near = (GameObject)Object.Instantiate(person, new Vector3(3, 0, 27), Quaternion.identity);
        var far = (GameObject)Object.Instantiate(person, new Vector3(0, 0, 18), Quaternion.identity);
        Run("bomb 0 27");
        Assert.True(Until(() => Find("Explosion(Clone)") != null, 2));
        Assert.False(Get<MeshRenderer>("Bomb(Clone)").enabled);
        // The nearer soldier expects 1000 damage scaled by (9 - 3) / 9: 40 - 666.67 ≈ -626.67. The
        // one at 9 keeps its 40.
        Assert.Equal(40 - 1000 * 6 / 9f, near.GetComponent<EnemyDamageReceiver>().hitPoints, 2);
        Assert.Equal(40, far.GetComponent<EnemyDamageReceiver>().hitPoints);
        Assert.Equal(0, Health);
        // The bomb object is gone within 0.5 seconds of the blast, and the explosion within 3
        // seconds.
        Run("wait 0.5");
        Assert.Null(Find("Bomb(Clone)"));
        Assert.NotNull(Find("Explosion(Clone)"));
        Run("wait 2.5");
        Assert.Null(Find("Explosion(Clone)"));
    }

    [Fact]
    public void AtNoHealthThePlayerGoesBackToTheMenuThreeSecondsLater()
    {
        Battle();
        // Health starts at 100: 30 damage gives 70, and 80 more gives 0, not -10.
        Run("send Player ApplyDamage 30");
        Assert.Equal(70, Health);
        Run("send Player ApplyDamage 80", "wait 2.9");
        Assert.Equal(0, Health);
        // 2.9 seconds after death the scene is still Sea. By 3.1 seconds it is the menu, with the
        // isBack flag set, which the menu uses to show its rate panel.
        Assert.Equal("Sea", Engine.sceneName);
        Run("wait 0.2");
        Assert.Equal("SniperMenu", Engine.sceneName);
        Assert.True(MyDefine.isBack);
    }

    [Fact]
    public void EffectsShowAndGoOnTime()
    {
        Battle();
        // The flash is the renderer on FriendL's own ShootEffect child, reached through that
        // friend's hierarchy.
        var flash = Find("FriendL").transform.FindChild("ShootEffect").GetComponent<MeshRenderer>();
        Assert.False(flash.enabled);
        Run("send ShootEffect OneShow", "wait 0.06");
        Assert.True(flash.enabled);
        // The flash is on within 0.06 seconds and off by 0.16 seconds.
        Run("wait 0.1", "send HeadShot OneShow");
        Assert.False(flash.enabled);
        Assert.True(Get<UISprite>("HeadShot").enabled);
        // The head-shot sprite stays up at least 1.4 seconds and is off 1.6 seconds after its
        // message.
        Run("wait 1.4");
        Assert.True(Get<UISprite>("HeadShot").enabled);
        Run("wait 0.2");
        Assert.False(Get<UISprite>("HeadShot").enabled);
        Run("wait 2.1");
        // Hole and Wreck still exist 3.86 seconds after the first OneShow and are removed by 4.06
        // seconds.
        Assert.NotNull(Find("Hole"));
        Assert.NotNull(Find("Wreck"));
        Run("wait 0.2");
        Assert.Null(Find("Hole"));
        Assert.Null(Find("Wreck"));
    }
}
