/*
 * Checks that getting into and out of each vehicle or seat swaps the player's controls, camera,
 * canvas and health display for the item's own and back. Single-play tests start with Play.Single;
 * network behaviour uses a loopback room from Play.InRoom, with RPCs called directly through
 * PhotonView.Execute and serialized state copied by DeliverState. PressE depends on where the map
 * places items: car at x 0, helicopter at -12, bike at 12, aircraft at 24, ship at -24, all at z
 * 12, and chair at 40 and door at 46 at z 6. Engine.Run advances simulated time so timed steps
 * such as exits, explosions and bus stops finish before the checks.
 */
using System.Linq;
using BelvaLia.Controllers;
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

public class VehicleTests
{
    /// <summary>
    /// Looks up an object by name and takes its component of that type; a missing object throws.
    /// </summary>
    static T At<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>Stands in front of a vehicle or item at that x (they stand at z 12 or 6) and presses E.</summary>
    static void PressE(PlayerSetup player, float x, float z = 12)
    {
        // The player stands 5 units short of the item on z at height 1, looking 15 degrees down;
        // for z 12 that is z 7, and half a second is run after E.
        Play.Aim(player, new Vector3(x, 1, z - 5), 15);
        Engine.Press(KeyCode.E);
        Engine.Run(0.5f);
    }

    [Fact]
    public void DriverGetsInWithTheCarsCameraAndHudAndOutAgain()
    {
        PlayerSetup player = Play.Single();
        Transport car = At<Transport>("Car1");
        PressE(player, 0);

        // Entering as the only occupant makes the player driver, sets the car's owner, enables the
        // car controller and swaps the player canvas for the car canvas.
        Assert.True(player.m_InCar);
        Assert.True(player.b_ImDriver);
        Assert.True(car.b_PlayerInCar);
        Assert.Equal(player.gameObject, car.playerOwner);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(player.c_EscapeMenu.CanvasCarController.activeSelf);
        Assert.False(player.c_EscapeMenu.PlayerCanvas.activeSelf);
        Assert.True(player.m_CarCamera.activeSelf);
        Assert.Equal(car.transform, player.m_CarCamera.GetComponent<RCC_Camera>().Target);
        // While driving, the slider shows the car's HP: 1000, then 900 after 100 damage; after
        // exiting it shows the player's own 200.
        Assert.Equal(1000f, player.HpPlayerSlider.value);
        car.TakeDamage(100, Vector3.zero);
        Assert.Equal(900f, player.HpPlayerSlider.value);

        player.CarButtonSitDown();
        Engine.Run(0.3f);
        Assert.False(player.m_InCar);
        Assert.False(car.b_PlayerInCar);
        Assert.False(car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(player.m_CarCamera.activeSelf);
        Assert.True(player.c_EscapeMenu.PlayerCanvas.activeSelf);
        Assert.Equal(200f, player.HpPlayerSlider.value);
        // Exiting places the player at x -3.25, beside the car at x 0.
        Assert.Equal(-3.25f, player.transform.position.x, 2);
    }

    [Fact]
    public void EachKindOfVehicleHasItsControllerCameraAndCanvas()
    {
        PlayerSetup player = Play.Single();
        PressE(player, -12);
        // The helicopter enables its controller and canvas, and its camera takes the helicopter as
        // target and snaps to its position; pressing E again exits and sets Exited.
        Assert.True(At<HelicopterPlayerController>("Helicopter1").enabled);
        Assert.True(player.c_EscapeMenu.CanvasHelliController.activeSelf);
        Assert.Equal(At<Transform>("Helicopter1"), player.m_HeliCamera.Target);
        Assert.Equal(At<Transform>("Helicopter1").position, player.m_HeliCamera.transform.position);
        Engine.Press(KeyCode.E);
        Engine.Run(0.3f);
        Assert.True(At<HelicopterPlayerController>("Helicopter1").Exited);

        PressE(player, 12);
        Assert.True(player.c_EscapeMenu.CanvasBikeController.activeSelf);
        Assert.Equal(At<Transform>("Bike1"), player.m_BikeCamera.target);
        player.CarButtonSitDown();
        Engine.Run(0.3f);

        PressE(player, 24);
        Assert.True(At<AeroplaneController>("AirCraft1").enabled);
        Assert.True(At<AeroplaneUserControl2Axis>("AirCraft1").InHeli);
        // Holding left gives x -1 within ten frames and the engine switch turns it off; letting go
        // returns x to 0, and after exiting the engine reads on again.
        MobileAirCraftAXis planeAxis = player.c_EscapeMenu.CanvasAirCraftController.GetComponent<MobileAirCraftAXis>();
        planeAxis.ButtonDownLeft();
        planeAxis.EngineTurnOrOFF();
        Play.Frames(10);
        Assert.Equal(-1f, planeAxis.x);
        Assert.False(planeAxis.Engine);
        planeAxis.ButtonUpLeft();
        Play.Frames(10);
        Assert.Equal(0f, planeAxis.x);
        player.CarButtonSitDown();
        Engine.Run(0.3f);
        Assert.True(planeAxis.Engine);

        // Holding forward for five frames moves the ship from z 12 past 12.5.
        PressE(player, -24);
        Transport ship = At<Transport>("Ship1");
        Assert.True(player.ShipCameraObject.cam.enabled);
        ShipContollerAxis.Instance.ButtonDownForward();
        Play.Frames(5);
        Assert.True(ship.transform.position.z > 12.5f);
        ShipContollerAxis.Instance.ButtonUpForward();
    }

    [Fact]
    public void RoomSeatsGoThroughRpcsAndOwnershipFollowsTheDriver()
    {
        PlayerSetup player = Play.InRoom(1);
        PhotonPlayer other = PhotonNetwork.AddPlayer("Other");
        Transport car = At<Transport>("Car1");
        // The other player takes the driver seat through the RPC first, so the local player enters
        // as passenger in seat 1 with sit-down type 1.
        car.GetComponent<PhotonView>().Execute("SitDownVechile", new object[] { "Other" });
        PressE(player, 0);
        Assert.True(player.m_InCar);
        Assert.False(player.b_ImDriver);
        Assert.Equal(new[] { "Other", "Me", "", "" }, car.playerInCar);
        Assert.Equal(1, player.anim.GetInteger("Body_SitdDownType_int"));

        // When the other player exits, the local player moves up to seat 0 and the car is marked
        // taken.
        car.GetComponent<PhotonView>().Execute("ExitVechile", new object[] { "Other" });
        Assert.Equal("Me", car.playerInCar[0]);
        Assert.True(car.GetComponent<ItemFunctions>().m_Take);

        Transport heli = At<Transport>("Helicopter1");
        // Reflection sets the helicopter's private owner field to the other player without going
        // through an ownership request.
        typeof(PhotonView).GetField("owner_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(heli.photonView, other);
        player.CarButtonSitDown();
        Engine.Run(0.3f);
        heli.GetComponent<PhotonView>().Execute("SitDownVechile", new object[] { "Other" });
        PressE(player, -12);
        Assert.True(player.m_InCar);
        // Dying in a seat puts the player out without setting Exited on the helicopter.
        player.s_PlayerHealth.TakeDamage(1000, Vector3.zero);
        Assert.False(player.m_InCar);
        Assert.False(At<HelicopterPlayerController>("Helicopter1").Exited);
        heli.GetComponent<PhotonView>().Execute("ExitVechile", new object[] { "Other" });
        // Once the other player leaves and the local player respawns, entering makes them driver
        // and moves ownership to this client.
        player.RespawnPlayer();
        PressE(player, -12);
        Assert.True(player.b_ImDriver);
        Assert.True(heli.photonView.isMine);
        Assert.Equal("Me", heli.playerInCar[0]);
    }

    [Fact]
    public void VehicleThatDisappearsPutsItsDriverOut()
    {
        PlayerSetup player = Play.Single();
        PressE(player, 0);
        // Destroying the car under its driver puts them out on the next frame, with the player
        // canvas back and the car camera off.
        Object.Destroy(GameObject.Find("Car1"));
        Play.Frames();
        Assert.False(player.m_InCar);
        Assert.True(player.c_EscapeMenu.PlayerCanvas.activeSelf);
        Assert.False(player.m_CarCamera.activeSelf);
    }

    [Fact]
    public void DeadVehicleExplodesThenGoesAndTheBusComesBack()
    {
        PlayerSetup player = Play.Single();
        player.transform.position = new Vector3(0, 1, 5);
        Transport car = At<Transport>("Car1");
        Rigidbody prop = GameObject.Find("Props1").GetComponent<Rigidbody>();
        // A collider named Head is added under the player for the blast below and switched off
        // before the helicopter is boarded.
        BoxCollider head = new GameObject("Head").AddComponent<BoxCollider>();
        head.transform.SetParent(player.transform, false);
        // Lethal damage marks the car dead at once; about a second later it explodes, hurting and
        // pushing the player at z 5, pushing Props1 and spawning Explosion(Clone), and four more
        // seconds later the car object is destroyed.
        car.TakeDamage(1000, Vector3.zero);
        Assert.True(car.isDead);
        Engine.Run(1.1f);
        Assert.Equal(200f - 149, player.s_PlayerHealth.currentHP); // 7 m of a 10 m radius: 30% of 500
        Assert.NotEqual(Vector3.zero, player.m_Rigidbody.velocity);
        Assert.NotEqual(Vector3.zero, prop.velocity);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Engine.Run(4f);
        Assert.True(car == null);

        head.enabled = false;
        // The helicopter's blast hurts its own driver by the same amount, leaving 51 of 200.
        PressE(player, -12);
        Transport heli = At<Transport>("Helicopter1");
        Assert.True(player.b_ImDriver);
        heli.TakeDamage(1000, Vector3.zero);
        Engine.Run(1.1f);
        Assert.Equal(200f - 149, player.s_PlayerHealth.currentHP);

        Transport bus = At<Transport>("Bus");
        // The bus is not removed: about five seconds after lethal damage it is alive again at 1000
        // HP and back within half a unit of its start.
        bus.TakeDamage(1000, Vector3.zero);
        Engine.Run(5.02f);
        Assert.False(bus.isDead);
        Assert.Equal(1000f, bus.currentHP);
        Assert.True(Vector3.Distance(bus.GetComponent<BusRP>().startPos, bus.transform.position) < 0.5f);
    }

    [Fact]
    public void ChairSeatsThePlayerAndFreesTheSeat()
    {
        PlayerSetup player = Play.InRoom(1);
        SitDownItem chair = At<SitDownItem>("PropsChair");
        // Sitting turns the player to 90 degrees yaw, records them as owner and in seat 0, shows
        // the object canvas with sit-down type 2, and after one frame puts them on the first sit
        // point.
        PressE(player, 40, 6);
        Assert.True(player.b_InObject);
        Assert.Equal(90f, player.transform.eulerAngles.y, 1);
        Assert.Equal(player.gameObject, chair.playerOwner);
        Assert.Equal("Me", chair.m_playerSitDownNow[0]);
        Assert.True(player.c_EscapeMenu.ObjectCanvasOther.activeSelf);
        Assert.Equal(2, player.anim.GetInteger("Body_SitdDownType_int"));
        Play.Frames();
        Assert.Equal(chair.sitDownPoints[0].transform.position, player.transform.position);

        // Standing up clears the seat name and shows the first-person character again.
        player.CarButtonSitDown();
        Engine.Run(0.3f);
        Assert.False(player.b_InObject);
        Assert.Equal("", chair.m_playerSitDownNow[0]);
        Assert.True(player.c_FPSControl.FirstPersonChar.activeSelf);

        // A seat held by a remote player is cleared when that player leaves the room.
        PhotonPlayer other = PhotonNetwork.AddPlayer("Other");
        chair.SitDownObjectRPC("Other");
        PhotonNetwork.RemovePlayer(other);
        Assert.Equal("", chair.m_playerSitDownNow[0]);
    }

    [Fact]
    public void ChairThatGoesPutsItsSitterUp()
    {
        PlayerSetup player = Play.Single();
        PressE(player, 40, 6);
        // Destroying the chair under its sitter stands them up on the next frame.
        Object.Destroy(GameObject.Find("PropsChair"));
        Play.Frames();
        Assert.False(player.b_InObject);
    }

    [Fact]
    public void DoorCyclesOpenAndClosedAndPrivateRoomsNeedOwnership()
    {
        PlayerSetup player = Play.Single();
        OpenDoor door = At<OpenDoor>("PropsDoor");
        // Four presses give states 1, 2, 1, 2, and the animator parameter follows the last state.
        int[] states = new int[4];
        for (int i = 0; i < 4; i++)
        {
            PressE(player, 46, 6);
            states[i] = door.OpenOrCloseDoor_int;
        }
        Assert.Equal(new[] { 1, 2, 1, 2 }, states);
        Assert.Equal(2, door.GetComponent<Animator>().GetInteger("DoorOpenOrClose_int"));

        player = Play.InRoom(4);
        PhotonNetwork.AddPlayer("Other");
        door = At<OpenDoor>("PropsDoor");
        // In a mode 4 room with the door's view owned by another player, pressing E leaves the
        // state at 0.
        typeof(PhotonView).GetField("owner_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(door.GetComponent<PhotonView>(), PhotonNetwork.playerList[1]);
        PressE(player, 46, 6);
        Assert.Equal(0, door.OpenOrCloseDoor_int);
    }

    [Fact]
    public void BusDrivesItsRouteAndWaitsAtTheStop()
    {
        Play.Single();
        Transform bus = GameObject.Find("Bus").transform;
        // Within 5.5 seconds the bus reaches its stop at x 80, z 20, is still there after 4 more,
        // and within 3 further seconds leaves toward lower z.
        Engine.Run(5.5f);
        Assert.Equal(new Vector3(80, 0.75f, 20), bus.position);
        Engine.Run(4f);
        Assert.Equal(new Vector3(80, 0.75f, 20), bus.position);
        Engine.Run(3f);
        Assert.True(bus.position.z < 20);
    }

    [Fact]
    public void TrainStartsAndRunsOnItsKeys()
    {
        Play.Single();
        TrainSimulator train = Play.Find<TrainSimulator>();
        // Two E presses leave acceleration at 2 and G lowers it to 1; StartTrain sets direction 1,
        // and five seconds move the first part toward higher x.
        Assert.Equal(4, train.waypoints.Count);
        Engine.Press(KeyCode.E);
        Play.Frames();
        Engine.Press(KeyCode.E);
        Play.Frames();
        Assert.Equal(2, train.acceleration);
        train.StartTrain();
        Assert.Equal(1, train.direction);
        Vector3 before = train.trainparts[0].transform.position;
        Engine.Run(5f);
        Assert.True(train.trainparts[0].transform.position.x > before.x);
        Engine.Press(KeyCode.G);
        Play.Frames();
        Assert.Equal(1, train.acceleration);
    }

    [Fact]
    public void WorldPiecesTurnScrollAndFollow()
    {
        PlayerSetup player = Play.Single();
        Transform windmill = GameObject.Find("Windmill").transform;
        Renderer water = GameObject.Find("Water").GetComponent<Renderer>();
        Transform fan = GameObject.Find("Fan").transform;
        // The field of view of 50 is copied to the skybox camera; over ten frames the fan turns 2
        // degrees and the water offset grows by 1, about 0.2 and 0.1 per frame.
        player.m_Camera.fieldOfView = 50;
        float offset = water.material.mainTextureOffset.y, fanAngle = fan.localEulerAngles.z;
        Play.Frames(10);
        Assert.NotEqual(Quaternion.identity, windmill.rotation);
        Assert.Equal(fanAngle + 2f, fan.localEulerAngles.z, 1);
        Assert.Equal(offset + 1f, water.material.mainTextureOffset.y, 2);
        Assert.Equal(50f, GameObject.Find("SkyboxCamera").GetComponent<Camera>().fieldOfView);

        SheldField shield = Play.Find<SheldField>();
        // The shield switches on with its mesh after about 18 seconds in single play.
        Engine.Run(18.1f);
        Assert.True(shield.isActive);
        Assert.True(shield.MeshGameObject.activeSelf);
    }

    [Fact]
    public void ShieldCycleGoesToTheNewMasterWhenTheMasterLeaves()
    {
        // The two others join first, so the first of them is master; once both are removed the
        // local client becomes master and runs the shield cycle itself.
        Play.InRoom(1, others: 2);
        SheldField shield = Play.Find<SheldField>();
        Assert.False(PhotonNetwork.isMasterClient);
        foreach (PhotonPlayer other in PhotonNetwork.playerList.Where(p => p != PhotonNetwork.player))
            PhotonNetwork.RemovePlayer(other);
        Assert.True(PhotonNetwork.isMasterClient);
        Engine.Run(18.1f);
        Assert.True(shield.isActive);
        Assert.True(shield.MeshGameObject.activeSelf);
    }

    [Fact]
    public void SerializedStateReachesTheOtherCopy()
    {
        Play.InRoom(1);
        Transport car = At<Transport>("Car1");
        // A second car and chair are placed as receivers, and after 0.1 seconds the driver's state
        // is copied across: in-car flag, HP 640 and seat name, with the copy's rigidbody made
        // kinematic, and the chair's sitter name.
        Transport copy = Scenes.Place("Car1", new Vector3(0, 0.75f, 40)).GetComponent<Transport>();
        car.b_PlayerInCar = true;
        car.currentHP = 640;
        car.playerInCar[0] = "Me";
        SitDownItem chair = At<SitDownItem>("PropsChair");
        SitDownItem chairCopy = Scenes.Place("PropsChair", new Vector3(40, 0.5f, 30)).GetComponent<SitDownItem>();
        chair.SitDownObject("Other");
        Engine.Run(0.1f);
        PhotonNetwork.DeliverState(car.photonView, copy.photonView);
        PhotonNetwork.DeliverState(chair.photonView, chairCopy.photonView);
        Assert.True(copy.b_PlayerInCar);
        Assert.Equal(640f, copy.currentHP);
        Assert.Equal("Me", copy.playerInCar[0]);
        Assert.True(copy.Rigidibody.isKinematic);
        Assert.Equal("Other", chairCopy.m_playerSitDownNow[0]);

        SheldField shield = Play.Find<SheldField>();
        // A stream built with false is read by the shield, so the single true value turns its mesh
        // on.
        var stream = new PhotonStream(false);
        stream.SendNext(true);
        shield.OnPhotonSerializeView(stream, default);
        Assert.True(shield.MeshGameObject.activeSelf);
    }
}
