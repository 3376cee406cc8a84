/*
 * Drives the rear wheel joint from the HUD paddles on every physics step while the ride is active,
 * and exposes wheel contact and spin to CarLogic and CarHud. Start must find the Body rigidbody
 * and its wheel joints before FixedUpdate indexes them.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour {

    [System.NonSerialized]
    public int CarID;

    public WheelBeh WheelBack;
    public WheelBeh WheelFront;

    /// <summary>
    /// Taken from Body in component order. Index 0 is the driven joint, and index 1 is only zeroed
    /// when the paddles are released.
    /// </summary>
    private WheelJoint2D[] wheelJoints;

    public Transform centerOfMass;
    private JointMotor2D motorBack;

    public float dir;
    private float torqueDir;

    private float slope;

	public Transform rearWheel;
	public Transform frontWheel;

	private Rigidbody2D Rigidbody2D;
	private Transform BodyTransform;

	private CarLogic Logic;

    private float maxFwdSpeed = -5000;
    private float maxBwdSpeed = 2000;
    private float accelerationRate = 500;
    private float decelerationRate = -100;

    private float gravity = 9.81f;

    public float maxTorque = 8000f;
    public float maxSpeed = 2000f;

	// Use this for initialization
	void Start () {
	    Logic = GetComponent<CarLogic>();
		Rigidbody2D = transform.FindChild("Body").GetComponent<Rigidbody2D>();
		BodyTransform = transform.FindChild("Body");

		transform.FindChild("Body").GetComponent<Rigidbody2D>().centerOfMass = centerOfMass.transform.localPosition;

		wheelJoints = transform.FindChild("Body").gameObject.GetComponents<WheelJoint2D>();

		motorBack = wheelJoints[0].motor;
	}

    void FixedUpdate()
    {
        if (!Logic.ride)
        {
            return;
        }

        // A car with CarID 0 reads the paddle pair ending in 2, and any other ID reads the plain
        // pair. Speed wins if both paddles of a pair are held.
        if (CarID == 0)
        {
            if (GameController.Instance.CarHud.PaddleSpeed2 > 0)
            {
                torqueDir = 1;
            }
            else if (GameController.Instance.CarHud.PaddleBreak2 > 0)
            {
                torqueDir = -1;
            }
            else
            {
                torqueDir = 0;
            }
        }
        else
        {
            if (GameController.Instance.CarHud.PaddleSpeed > 0)
            {
                torqueDir = 1;
            }
            else if (GameController.Instance.CarHud.PaddleBreak > 0)
            {
                torqueDir = -1;
            }
            else
            {
                torqueDir = 0;
            }
        }

        if (torqueDir != 0)
        {
            wheelJoints[0].useMotor = true;
            JointMotor2D motor = new JointMotor2D();
            // Forward gives a negative motor speed, which in Unity 2D is a clockwise spin and
            // rolls the car to the right. Torque is capped at four times the speed, so MotorSpeed
            // 1000 allows 4000.
            motor.motorSpeed = -torqueDir * Logic.Params.MotorSpeed;
            motor.maxMotorTorque = Logic.Params.MotorSpeed * 4f;
            wheelJoints[0].motor = motor;
        }
        else
        {
            // With no paddle held, joint 0 stops driving and both joints get a zero motor, so the
            // wheels roll freely.
            wheelJoints[0].useMotor = false;

            JointMotor2D motor = new JointMotor2D();
            motor.motorSpeed = 0;
            motor.maxMotorTorque = 0;
            wheelJoints[0].motor = motor;
            wheelJoints[1].motor = motor;
        }
    }

    public void AddAirSpeed()
    {
        if (wheelOnAir())
        {

        }
    }

    public void AddAirBreak()
    {
        if (wheelOnAir())
        {

        }
    }

    /// <summary>
    /// True only when neither wheel reports ground contact.
    /// </summary>
    public bool wheelOnAir()
    {
        return !WheelBack.TouchGround && !WheelFront.TouchGround;
    }

    public void GetAngularVelocity(ref float rear, ref float front)
    {
        rear = WheelBack.AngularVelocity;
        front = WheelFront.AngularVelocity;
    }
}
