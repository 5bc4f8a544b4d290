using UnityEngine;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// The box collider lets the camera's touch ray hit the pad, and the sprite renderer shows its
    /// pressed sprite.
    /// </summary>
    static GameObject Pad(string name, float x)
    {
        GameObject pad = Game.Make(name);
        pad.transform.position = new Vector3(x, 0f, 10f);
        pad.AddComponent<BoxCollider>();
        pad.AddComponent<SpriteRenderer>();
        return pad;
    }

    [Fact]
    public void DrivingGearsRaceBrakeSteerAndTouch()
    {
        Game.Start("Scene5");
        GameObject truck = Game.Make("Truck", null, "Truck");
        truck.AddComponent<Rigidbody>().mass = 1500f;
        // The stub Rigidbody collides with nothing, so a non-kinematic truck would fall forever
        // under gravity.
        truck.rigidbody.isKinematic = true;
        DriveScript drive = truck.AddComponent<DriveScript>();
        Transform[] wheels = new Transform[4], tyres = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            wheels[i] = Game.Make("Wheel" + i, truck.transform).transform;
            wheels[i].gameObject.AddComponent<WheelCollider>();
            tyres[i] = Game.Make("Tyre" + i, truck.transform).transform;
        }
        drive.wheels = wheels;
        drive.visibleWheels = tyres;
        drive.powerWheels = new[] { wheels[0], wheels[1] };
        drive.frontWheels = new[] { wheels[2], wheels[3] };
        drive.visibleFrontWheels = new[] { tyres[2], tyres[3] };
        drive.centerOfMass_brake = new Vector3(0f, -1f, 1f);
        GameObject hudObject = Game.Make("Hud Camera");
        HudCameraScript hud = hudObject.AddComponent<HudCameraScript>();
        hud.HudCamera = hudObject.AddComponent<Camera>();
        hud.raceAudioSource = hudObject.AddComponent<AudioSource>();
        hud.gear1 = Game.Make("Gear1");
        hud.gear2 = Game.Make("Gear2");
        hud.gear3 = Game.Make("Gear3");
        hud.raceButton = Pad("Race", -3f);
        hud.breakButton = Pad("Break", 0f);
        hud.gearButton = Pad("Gear", 3f);
        // Registered up front so the pressed sprite, named "Race1", can be loaded when the race
        // pad is touched.
        Host.Resource("2D/GamePlay/Race1", new Sprite { name = "Race1" });
        Host.Frame(0.02f);
        hud.GearButtonPressed();
        // The gear press cycles direction 1, then -1, then 0, and shows gear1, gear3 and gear2 in
        // turn.
        Assert.True(hud.direction == 1f && hud.gear1.activeSelf && !hud.gear2.activeSelf);
        // The camera faces the Race pad, so a touch at (400, 240) lands on it.
        hud.HudCamera.transform.LookAt(hud.raceButton.transform);
        Host.Touch(new Touch { position = new Vector2(400f, 240f), phase = TouchPhase.Began });
        Host.Frame(0.02f);
        Assert.Equal("Race1", hud.raceButton.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(drive.accelerator == 1f && drive.raceOn && drive.engineStart == 1f);
        // Ending the touch anywhere releases the pad and lifts the accelerator.
        Host.Touch(new Touch { position = new Vector2(0f, 0f), phase = TouchPhase.Ended });
        Host.Frame(0.02f);
        Assert.True(drive.accelerator == 0f && !drive.raceOn);
        hud.raceFinsih();
        Assert.Equal(0f, drive.accelerator);
        hud.race();
        drive.steer = 10f;
        Game.Run(1f);
        Assert.Equal(30f, wheels[0].GetComponent<WheelCollider>().motorTorque);
        Assert.Equal(10f, wheels[2].GetComponent<WheelCollider>().steerAngle);
        // The visible front tyre turns by the same 10 degrees as the wheel collider, to 3
        // decimals.
        Assert.Equal(10f, tyres[2].localEulerAngles.y, 3);
        Assert.True(drive.busSpeed > 0f && tyres[0].localEulerAngles.x != 0f);
        hud.brake();
        Game.Run(0.04f);
        // The front wheels get half the power wheels' brake torque: 37.5 against 75.
        Assert.Equal(75f, wheels[0].GetComponent<WheelCollider>().brakeTorque);
        Assert.Equal(37.5f, wheels[2].GetComponent<WheelCollider>().brakeTorque);
        Assert.Equal(drive.centerOfMass_brake, truck.rigidbody.centerOfMass);
        hud.GearButtonPressed();
        Assert.True(hud.direction == -1f && hud.gear3.activeSelf);
        hud.GearButtonPressed();
        Assert.True(hud.direction == 0f && hud.gear2.activeSelf);
    }

    [Fact]
    public void TrafficCarDrivesToATargetAndPicksAnotherThere()
    {
        Game.Start("Scene5");
        GameObject car = Game.Make("Traffic");
        car.AddComponent<NavMeshAgent>();
        CarMovementScript traffic = car.AddComponent<CarMovementScript>();
        // The two targets are 20 apart, so the car must reach one and then turn back for the
        // other.
        traffic.target = new[] { Game.Make("East").transform, Game.Make("West").transform };
        traffic.target[0].position = new Vector3(10f, 0f, 0f);
        traffic.target[1].position = new Vector3(-10f, 0f, 0f);
        float east = 0f, west = 0f;
        // 1000 frames of 0.02 s give 20 s, and at the agent's default 3.5 per second each 10-unit
        // leg takes under 3 s.
        for (int i = 0; i < 1000; i++)
        {
            Host.Frame(0.02f);
            // east and west keep the farthest x reached on each side, clamped to the target at 10
            // or -10.
            east = Mathf.Clamp(car.transform.position.x, east, 10f);
            west = Mathf.Clamp(car.transform.position.x, -10f, west);
        }
        Assert.True(east > 7f && west < -7f);
    }

    [Fact]
    public void ChaseCameraFollowsTheTruck6BehindAnd1Point5Above()
    {
        Game.Start("Scene5");
        GameObject chase = Game.Make("Chase Camera");
        chase.transform.position = new Vector3(10f, 10f, 10f);
        chase.AddComponent<SmoothFollowCSharp>();
        // The camera stays put while no object tagged "Truck" exists.
        Game.Run(1f);
        Assert.Equal(new Vector3(10f, 10f, 10f), chase.transform.position);
        GameObject truck = Game.Make("Truck", null, "Truck");
        truck.transform.position = new Vector3(5f, 0f, 5f);
        Game.Run(5f);
        // The truck at (5, 0, 5) faces +z, so 6 behind and 1.5 above is (5, 1.5, -1); 5 s lets the
        // smoothing settle within 0.01.
        Assert.True(Vector3.Distance(new Vector3(5f, 1.5f, -1f), chase.transform.position) < 0.01f);
        Assert.True(Vector3.Dot(chase.transform.forward, (truck.transform.position - chase.transform.position).normalized) > 0.999f);
    }

    static JoyStick Stick(RuntimePlatform platform)
    {
        // Each call restarts the scene, so the Android stick starts with no drag left over from
        // the editor one.
        Game.Start("Scene1", platform);
        GameObject knob = Game.Make("Knob");
        knob.transform.position = new Vector3(0f, 0f, 10f);
        knob.AddComponent<BoxCollider>();
        JoyStick stick = knob.AddComponent<JoyStick>();
        stick.cameraObject = Game.Make("Joystick Camera");
        stick.cameraObject.AddComponent<Camera>();
        Host.Frame(0.02f);
        return stick;
    }

    [Fact]
    public void JoystickDragsWithinItsRadiusAndSnapsBack()
    {
        JoyStick stick = Stick(RuntimePlatform.WindowsEditor);
        Host.Mouse(new Vector3(400f, 240f), true);
        Host.Frame(0.02f);
        Host.Mouse(new Vector3(700f, 240f), true);
        Host.Frame(0.02f);
        // A drag of 300 pixels goes past the radius and is clamped to a unit offset.
        Assert.Equal(new Vector3(1f, 0f, 0f), stick.GetPosition());
        Host.Mouse(new Vector3(700f, 240f), false);
        Host.Frame(0.02f);
        Assert.Equal(Vector3.zero, stick.GetPosition());
        stick = Stick(RuntimePlatform.Android);
        Host.Touch(new Touch { position = new Vector2(400f, 240f), phase = TouchPhase.Began, fingerId = 1 });
        Host.Frame(0.02f);
        // A touch with a different finger id from the one that began the drag is ignored.
        Host.Touch(new Touch { position = new Vector2(700f, 240f), phase = TouchPhase.Moved, fingerId = 2 });
        Host.Frame(0.02f);
        Assert.Equal(Vector3.zero, stick.GetPosition());
        Host.Touch(new Touch { position = new Vector2(450f, 240f), phase = TouchPhase.Moved, fingerId = 1 });
        Host.Frame(0.02f);
        Assert.InRange(stick.GetPosition().x, 0.1f, 0.9f);
        Constants.gameover = true;
        Host.Frame(0.02f);
        Assert.Equal(Vector3.zero, stick.GetPosition());
    }

    [Fact]
    public void TouchLookTurnsTheViewSmoothlyWithPitchClamped()
    {
        Game.Start("Scene1", RuntimePlatform.Android);
        GameObject view = Game.Make("Main Camera", null, "MainCamera");
        view.AddComponent<Camera>();
        view.AddComponent<SmoothRotationScript>();
        Constants.senstivity = 1f;
        Host.Frame(0.02f);
        for (int i = 0; i < 10; i++)
        {
            Host.Touch(new Touch { deltaPosition = new Vector2(2f, 20f), phase = TouchPhase.Moved });
            Host.Frame(0.02f);
        }
        // Smoothing leaves the yaw partway toward the full 10 × 2 = 20 degrees.
        Assert.InRange(view.transform.localEulerAngles.y, 1f, 19f);
        Game.Run(3f);
        Assert.Equal(20f, view.transform.localEulerAngles.y, 1);
        // The 10 × 20 = 200 upward pitch is clamped to -60, which localEulerAngles reports as 300.
        Assert.Equal(300f, view.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void TyreGunAndDoorTurnAndTheGunSwaysOnlyWhilePlaying()
    {
        Game.Start("Scene1");
        GameObject tyre = Game.Make("Tyre"), spinner = Game.Make("Spinner"), gun = Game.Make("Gun"), door = Game.Make("Door");
        tyre.AddComponent<TyreRotation>();
        spinner.AddComponent<gunRotationScript>();
        gun.AddComponent<GunSway>();
        door.AddComponent<OpenDoor>().position = Game.Make("DoorMark");
        Game.Make("Player").transform.position = new Vector3(2f, 0f, 0f);
        Game.Run(0.1f);
        // 50 degrees in 0.1 s is 500 per second on x; the spinner's 5 degrees is 50 per second on
        // z.
        Assert.Equal(50f, tyre.transform.localEulerAngles.x, 1);
        Assert.Equal(5f, spinner.transform.localEulerAngles.z, 1);
        Assert.NotEqual(Vector3.zero, gun.transform.localPosition);
        Assert.Equal(0f, door.transform.localEulerAngles.z);
        Constants.anim = true;
        Constants.gamepause = true;
        // While paused the sway must hold the gun still, so its position is captured here.
        Vector3 held = gun.transform.localPosition;
        Game.Run(0.5f);
        Assert.Equal(held, gun.transform.localPosition);
        Assert.Equal(91f, door.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void CharacterFallsAndLandsOnTheColliderBelow()
    {
        Game.Start("Scene1");
        GameObject floor = Game.Make("Floor");
        // The floor's box is half a unit thick, so its top is at y = 0.5.
        floor.transform.localScale = new Vector3(10f, 1f, 10f);
        floor.AddComponent<BoxCollider>();
        GameObject character = Game.Make("Character");
        character.transform.position = new Vector3(0f, 5f, 0f);
        character.AddComponent<CharacterController>();
        testCharacterController faller = character.AddComponent<testCharacterController>();
        Game.Run(0.5f);
        Assert.False(faller.character.isGrounded);
        Game.Run(1f);
        Assert.True(faller.character.isGrounded);
        // A unit character rests with its centre at 0.5 + 0.5 = 1; Move stops 0.001 short, hence 2
        // decimals.
        Assert.Equal(1f, character.transform.position.y, 2);
    }

    [Fact]
    public void ScreenHelpersScaleFromTheLayoutAndSeeTheBackKey()
    {
        Game.Start("MainMenu");
        Host.ScreenSize(1600, 960);
        // 1600 × 960 is twice 800 × 480, so every layout coordinate doubles.
        Assert.Equal(800f, Utils.getX(400f));
        Assert.Equal(480f, Utils.getY(240f));
        Host.Key(KeyCode.Escape);
        Assert.True(new Utils().isBackKeyPressed());
        // The back key counts only during the frame it is pressed.
        Host.Frame(0.02f);
        Assert.False(new Utils().isBackKeyPressed());
    }
}
