using System;

public class GAMELayers
{
	/// <summary>
	/// Unity layer number used for selectable objects.
	/// </summary>
	public static Int32 L_Selectable = 10;
}
