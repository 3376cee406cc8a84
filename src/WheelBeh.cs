using UnityEngine;

/// <summary>
/// Exposes spin and a ground-contact flag for one wheel.
/// </summary>
public class WheelBeh : MonoBehaviour
{


    public float AngularVelocity
    {
        get
        {
            return WheelBody.angularVelocity;
        }
    }

    private Rigidbody2D WheelBody;

    public bool TouchGround;

    void Start()
    {
        WheelBody = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        TouchGround = true;
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        // Any single exit clears the flag, even while another contact still touches.
        TouchGround = false;
    }




}
