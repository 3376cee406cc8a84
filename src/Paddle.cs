/*
 * Maps a button press and release onto one of the four paddle flags in CarHud, chosen by the car
 * index and the button type. CarHud and CarMovement read those flags on the next physics step.
 */
using UnityEngine;

public class Paddle : MonoBehaviour {

    public CarHud CarHud;

    public TYPE Type;

    public int Car;

    /// <summary>
    /// Sets the flag to 1 when isPressed is true and back to 0 when it is false. Car 0 writes the
    /// plain pair and any other value writes the pair ending in 2. A Type of INVALID changes
    /// nothing.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (Car == 0)
        {
            if (Type == TYPE.SPEED)
            {
                if (isPressed)
                {
                    CarHud.PaddleSpeed = 1;
                }
                else
                {
                    CarHud.PaddleSpeed = 0;
                }
            }
            else if (Type == TYPE.BREAK)
            {
                if (isPressed)
                {
                    CarHud.PaddleBreak = 1;
                }
                else
                {
                    CarHud.PaddleBreak = 0;
                }
            }
        }
        else
        {
            if (Type == TYPE.SPEED)
            {
                if (isPressed)
                {
                    CarHud.PaddleSpeed2 = 1;
                }
                else
                {
                    CarHud.PaddleSpeed2 = 0;
                }
            }
            else if (Type == TYPE.BREAK)
            {
                if (isPressed)
                {
                    CarHud.PaddleBreak2 = 1;
                }
                else
                {
                    CarHud.PaddleBreak2 = 0;
                }
            }
        }
    }

    /// <summary>
    /// INVALID is the default value, so a paddle left unset in the inspector does nothing.
    /// </summary>
    public enum TYPE
    {
        INVALID,
        SPEED,
        BREAK
    }
}
