/*
 * Starts the SDK singleton, names its GameObject and then reveals the game objects. On the first
 * start it sends "800" and waits 2.6 s before revealing them through StartGame2. StartGame2 also
 * sends "103" and "500", and adds a NewBannerStyle to the singleton's object unless both banner
 * IDs report "0". Later starts reveal the objects at once.
 */
using UnityEngine;

public class LanlalinInitScript : MonoBehaviour
{
    public GameObject _back;
    public GameObject _uiRoot;
    public GameObject _initObj;
    public GameObject _controller;
    public GameObject _ctr2;

    private bool isNeedOpenBanner = true;
    // Start is called before the first frame update
    void Start()
    {
        Singleton<UnityCallSDK>.Instance.Init();
        Singleton<UnityCallSDK>.Instance.gameObject.name = "UnityCallSDK";
        if (Singleton<UnityCallSDK>.Instance.isFirstStartGame) {
            // The flag is cleared straight away, so only the first Start call takes the delayed
            // path; later calls see false and go to StartGame.
            Singleton<UnityCallSDK>.Instance.isFirstStartGame = false;
            UnityCallSDK.U3dCallSDK("800");
            Invoke("StartGame2",2.6f); 
        } else {
           StartGame();
        }
        
        
    }

    private void StartGame () {
        _initObj.SetActive(false);
        _back.SetActive(true);
        _uiRoot.SetActive(true);
        _controller.SetActive(true);
        _ctr2.SetActive(true);
    }


    private void StartGame2() {
        StartGame();
        UnityCallSDK.U3dCallSDK("103");
        //这里加载登录界面
        print("在此处加载登录界面");
        UnityCallSDK.U3dCallSDK("500");

        // Only element [0] of each reply is read. One reply other than "0" is enough to keep the
        // banner.
        if (UnityCallSDK.U3dCallSDKReturnString(ADsID.OpenBanner)[0] == "0" &&
               UnityCallSDK.U3dCallSDKReturnString(ADsID.OpenBanner_01)[0] == "0") {
            isNeedOpenBanner = false;
        }

        if (isNeedOpenBanner)
        {
            Debug.Log("my专属log----------有banner初始化banner");
            Singleton<UnityCallSDK>.Instance.gameObject.AddComponent<NewBannerStyle>().ForUnityCallSDK();
        }
        else
        {
            Debug.Log("my专属log-------------没有banner");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
