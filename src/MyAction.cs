/// <summary>
/// Reward callback of the videos that carry two numbers: AddEnemy passes 0 and the enemy count,
/// TrebleExp the experience type and 1.
/// </summary>
public delegate void MyAction(int arg1, int arg2);
