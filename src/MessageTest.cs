/*
 * Hides its object two seconds after each enable; disabling it first cancels the pending hide.
 */
using UnityEngine;

public class MessageTest : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("MessageFinsh",2);
    }

    private void MessageFinsh() {
        this.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        CancelInvoke();
    }
}
