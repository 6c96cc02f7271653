using UnityEngine;

/// <summary>
/// Destroys its own object 1.8 seconds of real time after Start, even while the game is paused.
/// </summary>
public class MessageOutput : MonoBehaviour
{
    private bool startDelayDestory;
    private float countTime;

    // Start is called before the first frame update
    void Start()
    {
        startDelayDestory = true;
        countTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(startDelayDestory) {
            if(countTime >= 1.8f) {
                startDelayDestory = false;
                countTime = 0;
                DestroyImmediate(gameObject);
            } else {
                // Unscaled time keeps the countdown running when timeScale is zero.
                countTime += Time.unscaledDeltaTime;
            }
        }
    }
}
