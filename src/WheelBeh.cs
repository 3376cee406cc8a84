/*
 * Tracks whether a wheel is touching anything by counting its active collisions, and exposes the
 * wheel rigidbody's spin. Start must run before AngularVelocity is read.
 */
using UnityEngine;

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

    /// <summary>
    /// Number of colliders currently in contact. Each enter adds one and each exit removes one.
    /// </summary>
    private int contacts;

    void Start()
    {
        WheelBody = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        contacts++;
        TouchGround = true;
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        // The flag stays set while another contact still touches.
        contacts--;
        TouchGround = contacts > 0;
    }




}
