using UnityEngine;

public class myTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shown only when switch "100" reports "2" or "3"; it is checked once at Start, not on
        // re-enable.
        string s = UnityCallSDK.U3dCallSDKReturnString("100")[0];
        this.gameObject.SetActive(s == "2" || s == "3");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
