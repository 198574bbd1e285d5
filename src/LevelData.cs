namespace CyneVik.StonePillar;

/// <summary>
/// A level's targets; zero means the level has no such target.
/// </summary>
public class LevelData
{
    public int blockTarget;
    public float heightTarget;
}
