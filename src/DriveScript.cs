/*
 * Drives a vehicle through WheelColliders each frame, using the public inputs accelerator,
 * engineStart, steer and brake. applyBreak and releaseBreak set or clear brake. Update sets the
 * front wheels' steer angle. Then it either brakes the front and powered wheels and switches to
 * the braking centre of mass, or clears all braking and applies motor torque to the powered
 * wheels. Finally it reads wheel 1's rpm into busSpeed and turns and spins the visible wheel
 * meshes to match.
 */
using UnityEngine;

public class DriveScript : MonoBehaviour
{
    public Transform[] frontWheels;
    public Transform[] powerWheels;
    public Transform[] wheels;
    public Transform[] visibleWheels;
    public Transform[] visibleFrontWheels;
    public Vector3 centerOfMass_;
    public Vector3 centerOfMass_brake;
    private UnityEngine.Vector3 CenterOfMass;
    public float divider = 10f;
    public float enginePower = 30f;
    public float engineStart;
    public float power;
    public float brake;
    public float brakeValue = 0.05f;
    public float steer;
    public float maxSteer = 25f;
    public float busSpeed;
    public bool raceOn;
    private GameObject gameplay;
    private GameObject hudCameraObj;
    private HudCameraScript hudScript;
    private RaycastHit hit;
    private int Platform;
    private Ray myRay;
    public float accelerator;

    public void applyBreak()
    {
        // Brake force scales with mass. For example, mass 1000 with the default brakeValue 0.05
        // gives 50, so front wheels get 25 brake torque and powered wheels get 50.
        this.brake = base.rigidbody.mass * this.brakeValue;
    }

    private WheelCollider GetCollider(int n)
    {
        return (WheelCollider)this.wheels[n].gameObject.GetComponent("WheelCollider");
    }

    private GameObject getVisibleWheel(int n)
    {
        return this.visibleWheels[n].gameObject;
    }

    private GameObject getWheel(int n)
    {
        return this.wheels[n].gameObject;
    }

    public void releaseBreak()
    {
        this.brake = 0f;
    }

    private void Start()
    {
        this.CenterOfMass = this.centerOfMass_;
        // Start needs an object named "Hud Camera" with a HudCameraScript component. Without it,
        // the next line throws before the front wheels are straightened.
        this.Platform = (int)Application.platform;
        this.hudCameraObj = GameObject.Find("Hud Camera");
        this.hudScript = (HudCameraScript)this.hudCameraObj.GetComponent("HudCameraScript");
        for (int i = 0; i < this.frontWheels.Length; i++)
        {
            WheelCollider collider = (WheelCollider)this.frontWheels[i].transform.gameObject.GetComponent("WheelCollider");
            collider.steerAngle = 0f;
        }
    }

    private void Update()
    {
        // The centre of mass applied here was chosen by the previous frame's brake check. A switch
        // between centerOfMass_ and centerOfMass_brake therefore takes effect one frame late.
        base.transform.gameObject.rigidbody.centerOfMass = this.CenterOfMass;
        // For example, accelerator 1, the default enginePower 30 and engineStart 1 give a torque
        // of 30. engineStart defaults to 0, which gives zero torque.
        this.power = (this.accelerator * this.enginePower) * this.engineStart;
        for (int i = 0; i < this.frontWheels.Length; i++)
        {
            WheelCollider collider = (WheelCollider)this.frontWheels[i].transform.gameObject.GetComponent("WheelCollider");
            collider.steerAngle = this.steer;
        }
        // Any positive brake overrides throttle: the powered wheels lose their motor torque, and
        // the front wheels get half the brake torque.
        if (this.brake > 0f)
        {
            this.CenterOfMass = this.centerOfMass_brake;
            for (int j = 0; j < this.frontWheels.Length; j++)
            {
                WheelCollider collider = (WheelCollider)this.frontWheels[j].transform.gameObject.GetComponent("WheelCollider");
                collider.brakeTorque = this.brake / 2f;
            }
            for (int k = 0; k < this.powerWheels.Length; k++)
            {
                WheelCollider collider = (WheelCollider)this.powerWheels[k].transform.gameObject.GetComponent("WheelCollider");
                collider.brakeTorque = this.brake;
                collider.motorTorque = 0f;
            }
        }
        else
        {
            this.CenterOfMass = this.centerOfMass_;
            for (int m = 0; m < this.frontWheels.Length; m++)
            {
                WheelCollider collider = (WheelCollider)this.frontWheels[m].transform.gameObject.GetComponent("WheelCollider");
                collider.brakeTorque = 0f;
            }
            // Brake torque is cleared on every listed wheel, not only the front ones, so wheels
            // released from braking roll freely again.
            for (int n = 0; n < this.wheels.Length; n++)
            {
                this.GetCollider(n).brakeTorque = 0f;
            }
            for (int k = 0; k < this.powerWheels.Length; k++)
            {
                WheelCollider collider = (WheelCollider)this.powerWheels[k].transform.gameObject.GetComponent("WheelCollider");
                collider.motorTorque = this.power;
            }
        }
        // Reading index 1 requires wheels to hold at least two entries.
        this.busSpeed = this.GetCollider(1).rpm;
        for (int i = 0; i < this.visibleFrontWheels.Length; i++)
        {
            // The local rotation is replaced with a yaw of steer degrees each frame, overwriting
            // any other local rotation on those meshes.
            this.visibleFrontWheels[i].transform.localRotation = Quaternion.Euler(0f, this.steer, 0f);
        }
        for (int i = 0; i < this.visibleWheels.Length; i++)
        {
            // rpm × 6 converts revolutions per minute to degrees per second (360 / 60).
            // Multiplying by frame time gives this frame's spin.
            this.getVisibleWheel(i).transform.Rotate((this.busSpeed * 6f) * Time.deltaTime, 0f, 0f);
        }
    }
}
