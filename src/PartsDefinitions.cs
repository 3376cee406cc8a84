/// <summary>
/// Holds per-car part tables. Cars has one CarDefinition per car, and its constructor turns three
/// parallel arrays into engine, tank and trunk definitions, one per level. The level is the array
/// index, so Cars[2].EngineParts[1].MotorSpeed is 1200 and Cars[3].TankParts[2].MaxFuel is 80. All
/// four cars share difficulty multipliers 1, 1.25 and 1.5.
/// </summary>
public class PartsDefinitions
{
    // Per car (buggy, jeep, truck, semi): motor speed, max fuel and difficulty for part levels 0, 1, 2.
    public CarDefinition[] Cars =
    {
        new CarDefinition(new[] { 800, 1000, 1200 }, new[] { 30f, 40f, 50f }, new[] { 1f, 1.25f, 1.5f }),
        new CarDefinition(new[] { 900, 1100, 1300 }, new[] { 40f, 50f, 60f }, new[] { 1f, 1.25f, 1.5f }),
        new CarDefinition(new[] { 1000, 1200, 1400 }, new[] { 50f, 60f, 70f }, new[] { 1f, 1.25f, 1.5f }),
        new CarDefinition(new[] { 1100, 1300, 1500 }, new[] { 60f, 70f, 80f }, new[] { 1f, 1.25f, 1.5f })
    };
}

public class CarDefinition
{
    public EngineDefinition[] EngineParts;
    public TankDefinition[] TankParts;
    public TrunkDefinition[] TrunkParts;

    public CarDefinition(int[] motorSpeed, float[] maxFuel, float[] difficultyMultiplier)
    {
        EngineParts = System.Array.ConvertAll(motorSpeed, v => new EngineDefinition { MotorSpeed = v });
        TankParts = System.Array.ConvertAll(maxFuel, v => new TankDefinition { MaxFuel = v });
        TrunkParts = System.Array.ConvertAll(difficultyMultiplier, v => new TrunkDefinition { DifficultyMultiplier = v });
    }
}

public class EngineDefinition
{
    public int MotorSpeed;
}

public class TankDefinition
{
    public float MaxFuel;
}

public class TrunkDefinition
{
    public float DifficultyMultiplier;
}
