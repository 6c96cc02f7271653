/*
 * Each time it is enabled, the label shows "公司名称:" followed by the SDK singleton's company name.
 */
using UnityEngine;

public class AboutCompanyName : MonoBehaviour
{
    public UILabel nameText;

    void OnEnable()
    {
       nameText.text = "公司名称:"+Singleton<UnityCallSDK>.Instance.companyName;
    }  
}
