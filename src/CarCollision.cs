/*
 * Turns physics contacts on the car's body and wheels into damage calls on CarLogic, and turns
 * trigger hits with the storm or the city end into a lose or win popup.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody2D rigiBody;

    public CarLogic CarLogic;
	
    private float timeCollision;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Behaviour depends on which object this component sits on, so one script serves the body
        // and both wheels.
        if (name.Equals("Body"))
        {
            if (coll.gameObject.name.Equals("TerrainPiece") || coll.gameObject.name.Equals("Body"))
            {
                CarLogic.CollisionBody();
                timeCollision = Time.timeSinceLevelLoad;
                return;
            }
        }

        if (name.Equals("Wheel_Back") || name.Equals("Wheel_Front"))
        {
            // timeCollision belongs to this instance, so a wheel causes damage only when more than
            // one second has passed since its own previous contact.
            if (Time.timeSinceLevelLoad - timeCollision > 1)
            {
				CarLogic.CollisionWheel();
            }

        }

        // Every contact that reaches this line restarts the one-second window, including contacts
        // that caused no damage.
        timeCollision = Time.timeSinceLevelLoad;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Equals("StormCollider"))
        {
            GameController.Instance.CarHud.WinLosePopup.Show(true, WinLosePopup.State.Lose);
        }
        else if (other.name.Equals("CityEnd"))
        {
            GameController.Instance.CarHud.WinLosePopup.Show(true, WinLosePopup.State.Win);
        }
    }
}
