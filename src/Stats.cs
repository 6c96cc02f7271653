/// <summary>
/// The player's currencies and purchases.
/// </summary>
public class Stats
{
    public int Gem;
    public int Star;
    public bool isBoughtChangeGameSpeed;
}
