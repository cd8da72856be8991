/// <summary>
/// Enums for key colours, roaming actions, zombie kinds and roaming order, each starting at zero.
/// </summary>
public enum KeyType
{
    red = 0, green, blue
}

public enum RoamingAction
{
    StopLook = 0, StopRotate, Pause
}

public enum ZombieType
{
    Simple = 0, Shooter
}

public enum RoamingSelection
{
    OrderedList = 0, RandomAll
}
