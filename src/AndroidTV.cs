/*
 * Asks Android's UI mode service, through JNI, for the current mode type and compares it with
 * Configuration.UI_MODE_TYPE_TELEVISION. Each Java handle sits in a using declaration, so it is
 * released when the method returns.
 */
using UnityEngine;

public static class AndroidTV { 
    public static bool IsCurrentPlatform() {

        using AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        using AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");

        using AndroidJavaObject uiModeService = contextClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
        using AndroidJavaObject systemService = currentActivity.Call<AndroidJavaObject>("getSystemService", uiModeService);
        int uiMode = systemService.Call<int>("getCurrentModeType");

        using AndroidJavaClass configurationClass = new AndroidJavaClass("android.content.res.Configuration");
        // The constant is read from the Java class at run time rather than written as a number.
        int uiModeType = configurationClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

        if (uiMode == uiModeType) {
            return true;
        }

        return false;

    }
}
