/*
 * Spins the object around its Y axis at speed degrees per second, independent of frame rate
 * through Time.deltaTime.
 */
using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
    [AddComponentMenu("")]
    public class ActRotatorExample : MonoBehaviour
    {
        [Range(1f, 100f)]
        public float speed = 5;

        void Update()
        {
                transform.Rotate(0, speed * Time.deltaTime, 0);
        }
    }
}
