/*
 * Initializes AppLogger with an app key and channel during Awake.
 */
using UnityEngine;
using Tianti;
public class AnalyticsInit : MonoBehaviour
{
    void Awake()
    {
        AppLogger.init("YOUR_APP_KEY", "appChannel");
    }
}
