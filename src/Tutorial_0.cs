/*
 * When enabled, hides the menu's login gift if it is showing. Each frame, it hides its own object
 * if SceneManager reports zero loaded scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial_0 : MonoBehaviour
{
    void OnEnable()
    {
        // UIMenu can be null, and then nothing is hidden.
        if (Master.UIMenu == null)
        {
           return;
        }
        if (Master.UIMenu.LoginGift.activeInHierarchy)
        {
            Master.UIMenu.LoginGift.SetActive(false);
            Debug.Log("b");
        }
     
    }


    // Update is called once per frame
    void Update()
    {
        if (SceneManager.sceneCount == 0)
        {
            Debug.Log("a");
            this.gameObject.SetActive(false);
        }
    }
}
