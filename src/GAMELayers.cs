/// <summary>
/// Static holder for the layer number 10 named L_Selectable.
/// </summary>
public class GAMELayers
{
	public static int L_Selectable = 10;
}
