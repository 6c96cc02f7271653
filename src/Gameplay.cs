/// <summary>
/// State of the running level; currentTimeScale is 2 while the game plays at double speed.
/// </summary>
public class Gameplay
{
    public float currentTimeScale = 1;
}
