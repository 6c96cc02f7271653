/*
 * Each time the object is enabled, shows or hides its two children according to whether the SDK
 * answers "1" to two queries.
 */
using UnityEngine;

public class NewAddTelCtr : MonoBehaviour
{
    public GameObject _tel;
    public GameObject _more;

    void OnEnable()
    {
        _tel.SetActive(UnityCallSDK.U3dCallSDKReturnString("100")[0] == "1");
        _more.SetActive(UnityCallSDK.U3dCallSDKReturnString("902")[0] == "1");
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
