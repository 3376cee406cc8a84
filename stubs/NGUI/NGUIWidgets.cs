// Stand-in for the NGUI UI kit: UIWidget, UILabel and UI2DSprite, only as the game calls them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
    public float fillAmount = 1f;

    public void MakePixelPerfect()
    {
    }
}
