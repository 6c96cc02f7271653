/*
 * Drives repeated display of two banner ads through UnityCallSDK, with all timing counted in
 * unscaled time in Update. ForUnityCallSDK arms the component; a little over 0.6 s later
 * InitBanner hands two callbacks to the UnityCallSDK singleton, and SendBanner queries and shows
 * both banners. Once repeating starts, both banners are queried again every repeatTime seconds.
 * The singleton's reactiveBanner callback pauses repeating and starts a closeRebackTime wait,
 * after which repeating resumes with an immediate send; its cancleReactiveBanner callback drops
 * that wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewBannerStyle : MonoBehaviour
{
    private bool canSend = true;
    private bool isUnityCallSDK = false;

    private bool onActive = false;
    private float restoreTime = 0;

    /// <summary>
    /// Seconds between repeat sends. SetRepeatTime takes this from the SDK's timeInterval, and a
    /// value of 0 keeps repeating off.
    /// </summary>
    private float repeatTime = 30;

    /// <summary>
    /// Seconds ReOpenBanner waits before sends resume.
    /// </summary>
    private float closeRebackTime = 60;

    private float countRepeatTime = 0;
    private bool startRepeatSend = false;

    private bool startReOpen = false;
    private float count60time = 0;
    private bool reOpenOnEnable = false;

    /// <summary>
    /// Does nothing until ForUnityCallSDK has been called. After that, the singleton holds
    /// delegates into this instance that start or cancel the re-open wait.
    /// </summary>
    void InitBanner() {
        Debug.Log("此处方法执行 aaaa");
        if (!isUnityCallSDK)
           return;
         Debug.Log("此处方法执行");
            Singleton<UnityCallSDK>.Instance.cancleReactiveBanner = this.CloseReOpenBanner;
        Singleton<UnityCallSDK>.Instance.reactiveBanner = this.ReOpenBanner;
        SendBanner();
    }

    void OnEnable()
    {
        // A 60 second wait that OnDisable cancelled goes on from where it stopped.
        startReOpen = reOpenOnEnable;
    }

    public void ForUnityCallSDK() {
        isUnityCallSDK = true;
        onActive = true;
        // Forces normal speed so the WaitForSeconds in DelayStartRepeatSend is not held up by a
        // paused timeScale.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (onActive)
        {
            if (!isUnityCallSDK)
                return;

            // Waits a little over 0.6 s of unscaled time before the first send, then clears
            // onActive so that InitBanner runs only once per arming.
            if (restoreTime > 0.6f)
            {
                InitBanner();
                onActive = false;
                restoreTime = 0;
            }
            else
            {
                restoreTime += Time.unscaledDeltaTime;
            }
        }

        
        if (startRepeatSend)
        {
            // The test is strictly greater: with repeatTime 30 the send happens on the first frame
            // after 30 s have built up. The counter then restarts from 0 and drops the overshoot.
            if (countRepeatTime > repeatTime)
            {
                countRepeatTime = 0;
                RepeatSendId();
            }
            else
            {
                countRepeatTime += Time.unscaledDeltaTime;
            }

        }

        if (startReOpen)
        {
            if (count60time > closeRebackTime)
            {
                count60time = 0.0f;
                startReOpen = false;
                //重新开始 另 banner 30秒重复发
                countRepeatTime = 0.0f;
                // A repeatTime of 0 leaves repeating off, but one send is still made here when the
                // wait ends.
                startRepeatSend = repeatTime != 0;
                RepeatSendId();
            }
            else
            {
                count60time += Time.unscaledDeltaTime;
            }
        }
    }

    private void SendBanner()
    {
        if (!isUnityCallSDK)
            return;

        Debug.Log("打开了 Banner  : 第一次初始化");

        // State "1" or "3" allows that banner to be shown; any other state sends nothing for that
        // ID. Each passing reply also overwrites repeatTime, so whichever callback runs last sets
        // it.
        UnityCallSDK.SendQueryStateID(ADsID.OpenBanner,(_message) => {
            string state = _message.state;
            if (state == "1" || state == "3")
            {
                SetRepeatTime(_message.timeInterval);
                UnityCallSDK.U3dCallSDK(ADsID.OpenBanner);
            }
        });

        UnityCallSDK.SendQueryStateID(ADsID.OpenBanner_01, (_message) => {
            string state = _message.state;
            if (state == "1" || state == "3")
            {
                SetRepeatTime(_message.timeInterval);
                UnityCallSDK.U3dCallSDK(ADsID.OpenBanner_01);
            }
        });
       
        // Repeating is armed 0.4 s later and uses whatever repeatTime holds at that point.
        StartCoroutine(DelayStartRepeatSend());
    }


    private IEnumerator DelayStartRepeatSend()
    {
        yield return new WaitForSeconds(0.4f);

        startRepeatSend = true;
        if (repeatTime == 0)
        {
            startRepeatSend = false;

        }
    }

    private void RepeatSendId()
    {
        if (!isUnityCallSDK)
            return;

        Debug.Log("重复 打开了 Banner  " + gameObject.name);
        UnityCallSDK.SendQueryStateID(ADsID.OpenBanner, (_message) => {
            string state = _message.state;
            if (state == "1" || state == "3")
            {
                UnityCallSDK.U3dCallSDK(ADsID.OpenBanner);
            }
        });

        UnityCallSDK.SendQueryStateID(ADsID.OpenBanner_01, (_message) => {
            string state = _message.state;
            if (state == "1" || state == "3")
            {
                UnityCallSDK.U3dCallSDK(ADsID.OpenBanner_01);
            }
        });
    }


    //如果Banner 再次调出的时候,取消掉原来的重新调出 30重复发
    private void CancleRepeatSend()
    {
        if (!isUnityCallSDK)
            return;

        CancelInvoke("RepeatSendId");
    }
    //Banner 重新调出
    private void ReOpenBanner()
    {
        if (!isUnityCallSDK)
            return;


        // Stops repeat sends for the whole wait. Calling this again restarts the wait from zero.
        startRepeatSend = false;
        countRepeatTime = 0;

        startReOpen = true;
        count60time = 0.0f;
    }
    //如果Banner 再次调出的时候 取消 重新吊出
    private void CloseReOpenBanner()
    {
        if (!isUnityCallSDK)
            return;

        if (gameObject != null)
        {
            CancelInvoke("ReOpenBanner");
            startReOpen = false;
        }
    }

    void OnDisable()
    {
        if (!isUnityCallSDK)
            return;

        // Clearing onActive means an object disabled during its first 0.6 s never runs InitBanner,
        // even after it is enabled again.
        onActive = false;
        // The pending wait is saved here because CloseReOpenBanner, called below, clears
        // startReOpen.
        reOpenOnEnable = startReOpen;
        CancleRepeatSend();
        CloseReOpenBanner();
    }

    private void SetRepeatTime(string _timeInterval)
    {
        if (!isUnityCallSDK)
            return;

        // For example, "15" gives a repeatTime of 15, and text that does not parse falls back to
        // 30. closeRebackTime is reset to 60 in both cases.
        if(float.TryParse(_timeInterval,out repeatTime)) {
            repeatTime = float.Parse(_timeInterval);
        } else {
            repeatTime = 30;
        }
		
		
        closeRebackTime = 60;
    }
}
