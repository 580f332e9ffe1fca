/*
 * Plays through the map scenes, checking how the local and remote players spawn and how weapons
 * fire, reload and damage the Car1 vehicle, whose currentHP starts at 1000. It also covers how
 * props and vehicles are built and removed, and how jump blocks, touch input and animation sync
 * behave. Car and Count look objects up by name, and Play.Aim places the player at a point and
 * pitch so that shots and spawns land on known targets. In rooms, effects are checked both through
 * the RPCs recorded in PhotonNetwork.SentRpcs and through their local result.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MapTests
{
    /// <summary>
    /// GameObject.Find returns null when no active object has that name, so a missing car fails
    /// with a NullReferenceException.
    /// </summary>
    static Transport Car() => GameObject.Find("Car1").GetComponent<Transport>();

    /// <summary>
    /// Instantiated objects carry Unity's "(Clone)" suffix, so counting "Props1(Clone)" counts
    /// spawned props only, not the scene's own Props1.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<ItemFunctions>().Count(i => i.name == name);

    [Fact]
    public void SinglePlaySpawnsTheLocalPlayerInFirstPerson()
    {
        // Prefs are written after Reset and before the scene loads, so the spawning player reads
        // them.
        Play.Reset();
        ObscuredPrefs.SetFloat("Sensivity", 2.37f);
        ObscuredPrefs.SetBool("Depth", false);
        Engine.Load("f_desert");
        Play.Frames();
        PlayerSetup player = Manager.Instance.PlayerSetup;

        Assert.True(Manager.Instance.single);
        Assert.Equal((int)Manager.GameModeS.solo, Manager.Instance.GameMode);
        Assert.True(player.c_FPSControl.FirstPersonChar.activeSelf);
        Assert.False(player.c_ThirdControl.ThirdPersonChar.activeSelf);
        // The car camera and main canvas are detached from the player, and the weapon rig hangs
        // under the first-person hand.
        Assert.Null(player.m_CarCamera.transform.parent);
        Assert.Null(player.s_PlayerOthers.c_CanvasPlayer.MainCanvas.transform.parent);
        Assert.Equal(player.c_FPSControl.HandFirst.transform, player.AllWeapons.transform.parent);
        Assert.Equal(PlayerSetup.WeaponState.GravyGun, player.s_WeaponState);
        Assert.Equal("SkinTexture0", player.c_FPSControl.baseMesh.material.mainTexture.name);
        // 2.37 becomes 2.3, so the stored sensitivity is cut to one decimal, not rounded.
        Assert.Equal(2.3f, player.s_RigidibodyFPSController.mouseLook.XSensitivity, 3);
        Assert.False(player.m_Camera.GetComponent<DepthOfFieldDeprecated>().enabled);
        // No exception may be logged while the scene loads and the player spawns.
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RoomPlayersCarryTheirSkinAndFollowRoomRules()
    {
        PlayerSetup player = Play.InRoom(1);
        Assert.False(Manager.Instance.single);
        Assert.True(player.photonView.isMine);
        Assert.Equal(PhotonNetwork.player, player.photonView.owner);

        // The room turns off friendly fire and building (key "Buildin") before the remote player
        // joins.
        PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "FriendlyFire", false }, { "Buildin", false } });
        PhotonPlayer other = PhotonNetwork.AddPlayer("Other");
        // Instantiation data {3, true} selects skin 3 for the remote player. Its shooter is the
        // PlayerShooter on that skin.
        PlayerSetup remote = PhotonNetwork.InstantiateFor(other, "Player", new Vector3(5, 1, 0), Quaternion.identity, new object[] { 3, true }).GetComponent<PlayerSetup>();
        // After 1.1 s the local components have picked up the room rules, and the admin console
        // canvas stays hidden.
        Engine.Run(1.1f);

        Assert.False(player.s_PlayerShooter.b_friendlyFire);
        Assert.False(player.s_PlayerAdminConsole.b_build);
        Assert.False(player.s_PlayerAdminConsole.CanvasAdminConsole.activeSelf);
        Assert.False(remote.s_PlayerAdminConsole.b_build);
        Assert.True(remote.m_PlayerSkins[3].activeSelf);
        Assert.Equal(remote.m_PlayerSkins[3].GetComponent<PlayerShooter>(), remote.s_PlayerShooter);
        Assert.False(remote.c_FPSControl.FirstPersonChar.activeSelf);
        UnityEngine.UI.Text name = remote.s_PlayerOthers.c_CanvasPlayer.TextPlayerName.GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("Other", name.text);
        // A remote copy shows its owner's nickname in red, has no first-person model and is held
        // in place by FreezeAll.
        Assert.Equal(Color.red, name.color);
        Assert.Equal(RigidbodyConstraints.FreezeAll, remote.m_Rigidbody.constraints);
    }

    [Fact]
    public void WeaponChangeFireAndReload()
    {
        PlayerSetup player = Play.Single();
        // Weapon 1 sets the state to Automate, becomes the shooter's weapon, hides the other
        // weapons (weapon 7 is checked) and sets WeaponType_int to 2.
        player.ChangeWeapon(1);
        WeaponFunction ak = player.WeaponsFunctions[1];
        Assert.Equal(PlayerSetup.WeaponState.Automate, player.s_WeaponState);
        Assert.Equal(ak, player.s_PlayerShooter.WeaponPlayerFunction);
        Assert.True(ak.gameObject.activeSelf);
        Assert.False(player.WeaponsFunctions[7].gameObject.activeSelf);
        Assert.Equal(2, player.anim.GetInteger("WeaponType_int"));

        Play.Aim(player, new Vector3(0, 1, 0), 5);
        // The Fire button only starts the Shoot_b animation; Fire() is then called directly to
        // spend a round.
        Play.Button("Fire");
        Assert.True(player.anim.GetBool("Shoot_b"));
        player.s_PlayerShooter.Fire();
        // Each hit on the car costs 30 HP: 1000 becomes 970 while the magazine goes from 30 to 29.
        Assert.Equal(29, ak.Bullets);
        Assert.Equal(970, Car().currentHP);

        Play.Release("Fire");
        Assert.False(player.anim.GetBool("Shoot_b"));
        Play.Button("Reload");
        Assert.True(player.anim.GetBool("Reload_b"));
        // Reloading refills the magazine to 30, leaves 89 in reserve and clears Reload_b.
        player.s_PlayerShooter.ReloadingWeapon();
        Assert.Equal(30, ak.Bullets);
        Assert.Equal(89, ak.AllBullets);
        Assert.False(player.anim.GetBool("Reload_b"));

        // 31 calls on a full magazine: 30 rounds empty it and take 30*30 = 900 HP, so 970-900 =
        // 70. The 31st call fires nothing.
        for (int i = 0; i < 31; i++) player.s_PlayerShooter.Fire();
        Assert.Equal(0, ak.Bullets);
        Assert.Equal(70, Car().currentHP);
    }

    [Fact]
    public void FiringIsBlockedWithoutFriendlyFireAndInCoop()
    {
        PlayerSetup player = Play.Single();
        player.ChangeWeapon(1);
        // With friendly fire off, even single play refuses to start firing.
        player.s_PlayerShooter.b_friendlyFire = false;
        Play.Button("Fire");
        Assert.False(player.anim.GetBool("Shoot_b"));

        // A coop room on b_OrangeMap also blocks firing.
        player = Play.InRoom((int)Manager.GameModeS.coop, "b_OrangeMap");
        player.ChangeWeapon(1);
        Play.Button("Fire");
        Assert.False(player.anim.GetBool("Shoot_b"));
    }

    [Fact]
    public void RoomShotsAndRocketsGoThroughRpcs()
    {
        PlayerSetup player = Play.InRoom(1);
        Play.Aim(player, new Vector3(0, 1, 0), 5);
        player.ChangeWeapon(1);
        // In a room, the rifle hit still lowers the car to 970 locally and also goes out as a
        // TakeDamage RPC to all players.
        player.s_PlayerShooter.Fire();
        Assert.Equal(970, Car().currentHP);
        Assert.Contains(PhotonNetwork.SentRpcs, r => r.method == "TakeDamage" && r.target == PhotonTargets.All);

        // Weapon 8 fires through a FireBazooka RPC and leaves a Rocket in the scene.
        player.ChangeWeapon(8);
        player.s_PlayerShooter.Fire();
        Assert.Contains(PhotonNetwork.SentRpcs, r => r.method == "FireBazooka");
        Assert.NotNull(Play.Find<Rocket>());
        // An extra BoxCollider child gives the car a second collider. The rocket must still send
        // exactly one TakeDamage RPC for the car's view.
        new GameObject("Wheel").AddComponent<BoxCollider>().transform.SetParent(Car().transform, false);
        PhotonNetwork.SentRpcs.Clear();
        Engine.Run(1f);
        Assert.Single(PhotonNetwork.SentRpcs, r => r.method == "TakeDamage" && r.view == Car().photonView);
    }

    [Fact]
    public void BazookaRocketExplodesAndDamagesByTag()
    {
        PlayerSetup player = Play.Single();
        player.ChangeWeapon(8);
        Play.Aim(player, new Vector3(0, 1, 0), 5);
        Play.Button("Fire");
        // After the Fire press, weapon 8 reports a round through CurrentBullter, and a Rocket
        // exists.
        Assert.True(player.WeaponsFunctions[8].CurrentBullter());
        Assert.NotNull(Play.Find<Rocket>());

        // Within 1 s the rocket explodes and is removed, and the car loses HP and gains velocity
        // from the blast.
        Engine.Run(1f);
        Assert.Null(Play.Find<Rocket>());
        Assert.True(Car().currentHP < 1000);
        Assert.NotEqual(Vector3.zero, Car().Rigidibody.velocity);
    }

    [Fact]
    public void ShotgunPelletsAndMeleeHitUpClose()
    {
        PlayerSetup player = Play.Single();
        // From 7.5 units ahead at a 20 degree pitch, all 8 pellets hit for 15 each: 1000-120 =
        // 880.
        Play.Aim(player, new Vector3(0, 1, 7.5f), 20);
        player.ChangeWeapon(5);
        player.s_PlayerShooter.FireShotGun();
        Assert.Equal(1000 - 8 * 15, Car().currentHP);

        // Melee weapon 6 deals 60 more, leaving 820. From the farther aim point the second swing
        // misses and HP stays at 820.
        player.ChangeWeapon(6);
        player.s_PlayerShooter.MelleAttack();
        Assert.Equal(1000 - 8 * 15 - 60, Car().currentHP);
        Play.Aim(player, new Vector3(0, 1, 0), 5);
        player.s_PlayerShooter.MelleAttack();
        Assert.Equal(1000 - 8 * 15 - 60, Car().currentHP);
    }

    [Fact]
    public void SniperZoomAndWeaponSkins()
    {
        PlayerSetup player = Play.Single();
        player.ChangeWeapon(3);
        ChangePricel pricel = player.c_FPSControl.changePricel;

        // AIM toggles. The first press zooms to FOV 15 and shows the scope; after a release, a
        // second press returns to 60 and hides it.
        Play.Button("AIM");
        Assert.True(player.b_WeaponZoom);
        Assert.Equal(15f, player.m_Camera.fieldOfView);
        Assert.True(pricel.SniperScope.activeSelf);
        Play.Release("AIM");
        Play.Button("AIM");
        Assert.Equal(60f, player.m_Camera.fieldOfView);
        Assert.False(pricel.SniperScope.activeSelf);

        // The array index is the weapon index and the value is the skin index: weapon 0 shows only
        // skin 1, and weapon 1 shows skin 2.
        player.SetWeaponsSkins(new[] { 1, 2 });
        Assert.True(player.WeaponsFunctions[0].Skins[1].activeSelf);
        Assert.False(player.WeaponsFunctions[0].Skins[0].activeSelf);
        Assert.True(player.WeaponsFunctions[1].Skins[2].activeSelf);
    }

    [Fact]
    public void DamageDeathAdAndRespawn()
    {
        PlayerSetup player = Play.Single();
        PlayerHealth health = player.s_PlayerHealth;
        // 50 damage from 200 leaves 150 on both the slider and the text.
        health.TakeDamage(50, Vector3.zero);
        Assert.Equal(150f, player.HpPlayerSlider.value);
        Assert.Equal("150", player.TextHpPlayer.text);

        // Both ad types are loaded before the death. By the time the restart canvas is up, 3.3 s
        // later, exactly one ad has been shown.
        Appodeal.Load(Appodeal.INTERSTITIAL);
        Appodeal.Load(Appodeal.SKIPPABLE_VIDEO);
        // One round is fired first so the assertions can show that respawning refills the magazine
        // to 30.
        player.ChangeWeapon(1);
        player.s_PlayerShooter.Fire();
        health.TakeDamage(500, Vector3.zero);
        Assert.True(health.isDead);
        Assert.True(player.anim.GetBool("Death_b"));
        Assert.False(player.c_EscapeMenu.PlayerCanvas.activeSelf);
        Engine.Run(3.3f);
        Assert.True(player.c_EscapeMenu.CanvasRestart.activeSelf);
        Assert.Single(Appodeal.Shown);

        // Respawning revives the player at 200 HP on one of the manager's spawn points, restores
        // the player canvas and clears Death_b.
        player.RespawnPlayer();
        Assert.False(health.isDead);
        Assert.Equal(200f, health.currentHP);
        Assert.Equal(30, player.WeaponsFunctions[1].Bullets);
        Assert.Contains(player.transform.position, Manager.Instance.SpawnPoints.Select(s => s.position));
        Assert.True(player.c_EscapeMenu.PlayerCanvas.activeSelf);
        Assert.False(player.anim.GetBool("Death_b"));

        Appodeal.Load(Appodeal.INTERSTITIAL);
        Appodeal.Load(Appodeal.SKIPPABLE_VIDEO);
        // After a second death with both ads loaded again, Appodeal.Shown still holds a single
        // entry.
        health.TakeDamage(500, Vector3.zero);
        Engine.Run(3.3f);
        Assert.Single(Appodeal.Shown);
    }

    [Fact]
    public void ImmortalPlayerTakesNoDamage()
    {
        PlayerSetup player = Play.Single();
        // With immortality on, 500 damage does not kill, and HP is still the full 200 after it is
        // switched off.
        player.s_PlayerAdminConsole.Immortality(true);
        player.s_PlayerHealth.TakeDamage(500, Vector3.zero);
        Assert.False(player.s_PlayerHealth.isDead);
        player.s_PlayerAdminConsole.Immortality(false);
        Assert.Equal(200f, player.s_PlayerHealth.currentHP);
    }

    [Fact]
    public void SinglePlayBuildsPropsAndOwnedVehicles()
    {
        PlayerSetup player = Play.Single();
        Play.Aim(player, new Vector3(0, 1, 0), 45);
        // Without owning Car1, spawning it shows the YouDontHaveCar notice.
        player.SpawnObject("Car1");
        Assert.True(player.s_PlayerOthers.c_CanvasPlayer.YouDontHaveCar.activeSelf);

        // The gift is stored in prefs, so the player is re-created without a reset to keep it.
        Play.AdminGift("RpcGiveVechile", "Car1");
        player = Play.Single(reset: false);
        Play.Aim(player, new Vector3(0, 1, 0), 45);
        player.SpawnObject("Props1");
        Assert.Equal(1, Count("Props1(Clone)"));
        // The owned car now spawns, above y = 3.
        player.SpawnObject("Car1");
        GameObject car = GameObject.Find("Car1(Clone)");
        Assert.True(car.transform.position.y > 3);

        // With b_build cleared, spawning a prop does nothing and the clone count stays at 1.
        player.s_PlayerAdminConsole.b_build = false;
        player.SpawnObject("Props1");
        Assert.Equal(1, Count("Props1(Clone)"));
    }

    [Fact]
    public void RoomBuildingCountsPropsUpToTheCap()
    {
        PlayerSetup player = Play.InRoom(1);
        Play.Aim(player, new Vector3(0, 1, 0), 45);
        // Two spawns in a row count only once, so there is a short gap between spawns. After 0.7
        // s, a CurrentProps of 250 blocks the next spawn.
        player.SpawnObject("Props1");
        player.SpawnObject("Props1");
        Assert.Equal(1, RoomPropertyFunction.GetItemScore());
        Engine.Run(0.7f);
        PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "CurrentProps", 250 } });
        player.SpawnObject("Props1");
        Assert.Equal(1, Count("Props1(Clone)"));

        // With the counter at 3, the two spawn messages raise it only to 4, and no car appears.
        PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "CurrentProps", 3 } });
        player.MessageToSpawnObject("Car1", Vector3.zero, Quaternion.identity);
        player.MessageToSpawnObject("Props1", Vector3.zero, Quaternion.identity);
        Assert.Equal(4, RoomPropertyFunction.GetItemScore());
        Assert.Null(GameObject.Find("Car1(Clone)"));
    }

    [Fact]
    public void OthersAskTheMasterAndPrivateRoomsOwnTheirProps()
    {
        // In a mode 4 room the spawned prop's view is owned by the local player.
        PlayerSetup player = Play.InRoom(4);
        Play.Aim(player, new Vector3(0, 1, 0), 45);
        player.SpawnObject("Props1");
        GameObject prop = GameObject.Find("Props1(Clone)");
        Assert.Equal(PhotonNetwork.player, prop.GetComponent<PhotonView>().owner);

        player = Play.InRoom(1);
        PhotonNetwork.AddPlayer("Other");
        // Reflection sets Room's private master field to the other player, so the local player is
        // no longer master.
        typeof(Room).GetField("master", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(PhotonNetwork.room, PhotonNetwork.playerList[1]);
        Play.Aim(player, new Vector3(0, 1, 0), 45);
        // A player who is not master sends MessageToSpawnObject to the MasterClient instead of
        // spawning the prop itself.
        player.SpawnObject("Props1");
        Assert.Equal("MessageToSpawnObject", PhotonNetwork.SentRpcs.Last().method);
        Assert.Equal(PhotonTargets.MasterClient, PhotonNetwork.SentRpcs.Last().target);
    }

    [Fact]
    public void GravityGunTakesCarriesDropsAndDeletes()
    {
        PlayerSetup player = Play.Single();
        ItemFunctions prop = GameObject.Find("Props1").GetComponent<ItemFunctions>();
        Play.Aim(player, new Vector3(0, 1, 0), 0);
        // The prop is placed 5 units straight ahead of the level aim, at y 1.8.
        prop.transform.position = new Vector3(0, 1.8f, 5);

        // Holding Fire takes the prop; one frame later it sits at z = 4, and releasing Fire drops
        // it.
        Play.Button("Fire");
        Assert.True(prop.m_Take);
        Play.Frames();
        Assert.Equal(new Vector3(0, 1.8f, 4), prop.transform.position);
        Play.Release("Fire");
        Assert.False(prop.m_Take);

        prop.transform.position = new Vector3(0, 1.8f, 5);
        // Holding Delete for 1 s destroys the prop and resets the delete fill to 0. The same works
        // in a room with one other player.
        Play.Button("Delete");
        Assert.True(player.s_PlayerGravyGun.m_delObject);
        Engine.Run(1f);
        Assert.True(prop == null);
        Assert.Equal(0f, player.s_PlayerGravyGun.CanvasDelObj.fillAmount);

        player = Play.InRoom(1, others: 1);
        prop = GameObject.Find("Props1").GetComponent<ItemFunctions>();
        Play.Aim(player, new Vector3(0, 1, 0), 0);
        prop.transform.position = new Vector3(0, 1.8f, 5);
        Play.Button("Delete");
        Engine.Run(1f);
        Assert.True(prop == null);
    }

    [Fact]
    public void JumpBlocksAndShieldFloor()
    {
        PlayerSetup player = Play.Single();
        GameObject block = GameObject.Find("JumpBlock");
        // Standing on the jump block at (30,1.4,0) sets Jump_b and Jumping within 3 frames. The
        // block hides after 0.2 s and is back 1 s later.
        player.transform.position = new Vector3(30, 1.4f, 0);
        Play.Frames(3);
        Assert.True(player.anim.GetBool("Jump_b"));
        Assert.True(player.s_RigidibodyFPSController.Jumping);
        Engine.Run(0.2f);
        Assert.False(block.activeSelf);
        Engine.Run(1f);
        Assert.True(block.activeSelf);

        // At (30,3,10) no jump starts.
        player.transform.position = new Vector3(30, 3, 10);
        Play.Frames(3);
        Assert.False(player.anim.GetBool("Jump_b"));

        // On dm_Battlepost in mode 3, standing at (-30,1.4,0) kills the player within two frames.
        player = Play.InRoom(3, "dm_Battlepost");
        player.transform.position = new Vector3(-30, 1.4f, 0);
        Play.Frames(2);
        Assert.True(player.s_PlayerHealth.isDead);
    }

    [Fact]
    public void TouchPadDrivesTheLookAxes()
    {
        PlayerSetup player = Play.Single();
        // The pad scales the delta by 0.1: (5,3) gives Mouse X 0.5 and Mouse Y 0.3. Releasing the
        // pad sets the axes back to 0.
        player.m_TouchPad.OnPointerDown(new PointerEventData { delta = new Vector2(5, 3) });
        Play.Frames();
        Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Mouse X"), 3);
        Assert.Equal(0.3f, CrossPlatformInputManager.GetAxis("Mouse Y"), 3);
        player.m_TouchPad.OnPointerUp(null);
        Play.Frames();
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Mouse X"));
    }

    [Fact]
    public void AnimationStateTravelsToTheRemoteCopy()
    {
        PlayerSetup player = Play.InRoom(1);
        PlayerSetup remote = PhotonNetwork.InstantiateFor(PhotonNetwork.AddPlayer("Other"), "Player", new Vector3(5, 1, 0), Quaternion.identity, new object[] { 0, false }).GetComponent<PlayerSetup>();
        // Running 1.6 s lets the remote copy finish setting up before the local state changes.
        Engine.Run(1.6f);
        player.ChangeWeapon(1);
        player.anim.SetFloat("Speed_f", 1f);
        player.anim.SetBool("Shoot_b", true);
        Engine.Run(0.1f);

        // DeliverState passes the local view's serialized state to the remote view. The remote
        // then shows the same animator values, weapon type 2 and weapon 1 active.
        PhotonNetwork.DeliverState(player.photonView, remote.photonView);

        Assert.Equal(1f, remote.anim.GetFloat("Speed_f"));
        Assert.True(remote.anim.GetBool("Shoot_b"));
        Assert.Equal(2, remote.anim.GetInteger("WeaponType_int"));
        Assert.Equal(1, remote.m_CurrentWeapon);
        Assert.True(remote.WeaponsFunctions[1].gameObject.activeSelf);
    }
}
