public partial class TerrainGroup
{
    /// <summary>
    /// Set by the player's group command just before UpdateChildTerrains runs.
    /// </summary>
    public int GroupID;
}
