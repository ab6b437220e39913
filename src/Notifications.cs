using System;
using UnityEngine;
using UnityEngine.UI;
using DeviceNotifications;

public class Notifications : MonoBehaviour
{
    public UIManager uiManager;
    public Homebase homebase;

    public bool notificationsBool;

    /// <summary>
    /// Readies the device service. Called first in SaveLoad.Awake, before any load, so it reads no
    /// saved state.
    /// </summary>
    public void InitializeUTNotifications()
    {
        LocalNotifications.Initialize();
    }

    /// <summary>
    /// Handler of the notifications toggle. Flips the flag; turning notifications off also cancels
    /// the one already scheduled.
    /// </summary>
    public void ToggleNotifications()
    {
        if (notificationsBool == false)
        {
            notificationsBool = true;
        }
        else
        {
            notificationsBool = false;
            CancelNotifications();
        }
    }

    /// <summary>
    /// Called after a load or reset to make the toggle match the flag.
    /// </summary>
    public void GameStartCheckNotificationsEnabled()
    {
        uiManager.notificationsToggle.isOn = notificationsBool;
    }

    public void CancelNotifications()
    {
        LocalNotifications.CancelAll();
    }

    /// <summary>
    /// Called on quit and on pause. Any earlier notification is cancelled first, so repeated calls
    /// leave one. When enabled, it fires when offline progress stops counting: maxIdleTime seconds
    /// from now.
    /// </summary>
    public void NewPushNotificationScheduled()
    {
        CancelNotifications();
        if (notificationsBool)
        {
            LocalNotifications.Schedule(DateTime.Now.AddSeconds(homebase.maxIdleTime), "离线收益已达上限", "你的飞船已停止收集资源，快回来继续开采吧！");
        }
    }
}
