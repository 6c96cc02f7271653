// Stand-in for Unity's Android player class: how the Java side messages the game.
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>
        /// Queued, and delivered at the start of the next frame to the active object of that name.
        /// </summary>
        public static void UnitySendMessage(string gameObject, string methodName, string message)
        {
            UnityEngine.Engine.messages.Enqueue(new[] { gameObject, methodName, message });
        }
    }
}
