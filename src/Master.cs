/// <summary>
/// Game-wide state that SDK replies reach from any scene. UIMenu is set by the menu in its Awake
/// and is null until a menu exists.
/// </summary>
public static class Master
{
    public static UIMenu UIMenu;
    public static Stats Stats = new Stats();
    public static Gameplay Gameplay = new Gameplay();
}
