/*
 * Ranks the running hardware as an equivalent iPhone generation so callers can compare performance
 * tiers. Device is found lazily: known iPhone, iPad and iPod model strings come first, then a
 * value saved through the registered callback. Devices with 1024 MB or less are forced to IPHONE4.
 * If the result is still undetermined, Update gathers 128 frame times and picks IPHONE4S or
 * IPHONE6 from the average frame rate. It then saves that choice through the setter callback.
 * SetSavedDeviceFunctions must run before the first Device read for the saved value to be used.
 */
using UnityEngine;

public static class EquivalentDevice {

    // Device versions match shipping times!
    public enum DEVICE {
        /// <summary>
        /// Comparisons rely on this order: a later member ranks as a better device.
        /// </summary>
        IPHONE2G = 0,
        IPHONE3G,
        IPHONE3GS,
        IPHONE4 = 3,
        IPHONE4S,
        IPHONE5,
        IPHONE5S,
        IPHONE6,
        NUM_DEVICES,
        /// <summary>
        /// INVALID_DEVICE is the same value as NUM_DEVICES, which this class uses to mean not yet
        /// determined.
        /// </summary>
        INVALID_DEVICE = NUM_DEVICES
    }

    public delegate void SetSavedDevice(DEVICE device);
    public delegate DEVICE GetSavedDevice(DEVICE defaultDevice);

    /// <summary>
    /// Starts undetermined so the first Device read triggers detection.
    /// </summary>
    private static DEVICE s_device = DEVICE.NUM_DEVICES;

    private static GetSavedDevice s_getSavedDevice = null;
    private static SetSavedDevice s_setSavedDevice = null;
    /// <summary>
    /// FIFO with capacity 128, so once full each new frame pushes out the oldest sample.
    /// </summary>
    private static CircularBuffer<float> s_frameTimes = new CircularBuffer<float>(128, CircularBuffer<float>.TYPE.FIFO);

    public static DEVICE Device{
        get {
            
            // If detection also returns NUM_DEVICES, nothing is cached and every read repeats
            // detection until Update settles a value.
            if (s_device == DEVICE.NUM_DEVICES) {
                s_device = DetermineDevice();
            }

            return s_device;
        }
    }

    public static bool DeviceIsAtLeastAsGoodAs(DEVICE comparisionDevice) {
        return Device >= comparisionDevice;
    }

    public static bool DeviceIsWorseThan (DEVICE comparisionDevice) {
        return Device < comparisionDevice;
    }

    public static void SetSavedDeviceFunctions(GetSavedDevice getSaved, SetSavedDevice setSaved) {
        s_getSavedDevice = getSaved;
        s_setSavedDevice = setSaved;
    }

    public static void Update(float deltaTime) {

        // Sampling only runs while no tier is known; once s_device is set, later calls do nothing.
        if (Device == DEVICE.NUM_DEVICES) {

            s_frameTimes.Add(deltaTime);

            if (s_frameTimes.Full) {

                float totalElapsedTime = 0.0f;

                foreach (float elapsedTime in s_frameTimes) {
                    totalElapsedTime += elapsedTime;
                }

                // Count is 128 here, giving the mean frame time in seconds.
                totalElapsedTime /= s_frameTimes.Count;

                float fps = 1.0f / totalElapsedTime;

                // Example: targetFrameRate 60 gives a threshold of 51. A mean of 0.02 s is 50 fps,
                // so the tier is IPHONE4S. A targetFrameRate of zero or below makes the threshold
                // non-positive, so the result is always IPHONE6.
                if (fps < Application.targetFrameRate * 0.85f) {
                    s_device = DEVICE.IPHONE4S;
                }
                else {
                    s_device = DEVICE.IPHONE6;
                }

                if (s_setSavedDevice != null) {
                    s_setSavedDevice(s_device);
                }
            }
        }
    }

    private static DEVICE DetermineDevice() {

        DEVICE result = DetermineDeviceFromIPhoneList();
        
        if (result == DEVICE.NUM_DEVICES) {
            result = DetermineDeviceFromIPadList();
        }

        if (result == DEVICE.NUM_DEVICES) {
            result = DetermineDeviceFromIPodList();
        }

        // The saved lookup is only tried when no model list matched, and it gets NUM_DEVICES as
        // its default.
        if (result == DEVICE.NUM_DEVICES && s_getSavedDevice != null) {
            result = s_getSavedDevice(DEVICE.NUM_DEVICES);
        }

        // systemMemorySize is in megabytes. This check overrides any earlier result, including a
        // model-list match or a saved value.
        if (SystemInfo.systemMemorySize <= 1024) { // really old devices!
            result = DEVICE.IPHONE4;
        }

        if (result != DEVICE.NUM_DEVICES) {
            // OnScreenMessages.Add does nothing when no message display exists.
            OnScreenMessages.Add("Device is equivalent to: " + result.ToString());
        }

        return result;

    }

    private static DEVICE DetermineDeviceFromIPhoneList() {

        DEVICE foundDevice = DEVICE.NUM_DEVICES;

        // The Contains test keeps other families out. Any unlisted iPhone model string falls to
        // the default and is treated as IPHONE6.
        if (SystemInfo.deviceModel.Contains("iPhone")) {

            switch (SystemInfo.deviceModel) {

                case "iPhone1,1": {
                    foundDevice = DEVICE.IPHONE2G;
                    break;
                }

                case "iPhone1,2": {
                    foundDevice = DEVICE.IPHONE3G;
                    break;
                }

                case "iPhone2,1": {
                    foundDevice = DEVICE.IPHONE3GS;
                    break;
                }

                case "iPhone3,1":
                case "iPhone3,2":
                case "iPhone3,3": {
                    foundDevice = DEVICE.IPHONE4;
                    break;
                }

                case "iPhone4,1": {
                    foundDevice = DEVICE.IPHONE4S;
                    break;
                }

                case "iPhone5,1":
                case "iPhone5,2":
                case "iPhone5,3":
                case "iPhone5,4": {
                    foundDevice = DEVICE.IPHONE5;
                    break;
                }

                case "iPhone6,1":
                case "iPhone6,2": {
                    foundDevice = DEVICE.IPHONE5S;
                    break;
                }

                case "iPhone7,1":
                case "iPhone7,2": {
                    foundDevice = DEVICE.IPHONE6;
                    break;
                }

                default :
                    foundDevice = DEVICE.IPHONE6;
                    break;

            }
        }

        return foundDevice;
    }

    private static DEVICE DetermineDeviceFromIPadList() {

        DEVICE foundDevice = DEVICE.NUM_DEVICES;

        // Unlisted iPad models default to IPHONE6.
        if (SystemInfo.deviceModel.Contains("iPad")) {

            switch (SystemInfo.deviceModel) {

                case "iPad1,1": {
                    foundDevice = DEVICE.IPHONE2G;
                    break;
                }

                case "iPad2,1":
                case "iPad2,2":
                case "iPad2,3":
                case "iPad2,4":
                case "iPad2,5":
                case "iPad2,6":
                case "iPad2,7": {
                    foundDevice = DEVICE.IPHONE4;
                    break;
                }

                case "iPad3,1":
                case "iPad3,2":
                case "iPad3,3": {
                    foundDevice = DEVICE.IPHONE4S;
                    break;
                }

                case "iPad3,4":
                case "iPad3,5":
                case "iPad3,6": {
                    foundDevice = DEVICE.IPHONE5;
                    break;
                }

                case "iPad4,1":
                case "iPad4,2":
                case "iPad4,3":
                case "iPad4,4":
                case "iPad4,5":
                case "iPad4,6":
                case "iPad4,7":
                case "iPad4,8":
                case "iPad4,9": {
                    foundDevice = DEVICE.IPHONE5S;
                    break;
                }

                case "iPad5,3":
                case "iPad5,4": {
                    foundDevice = DEVICE.IPHONE6;
                    break;
                }

                default:
                    foundDevice = DEVICE.IPHONE6;
                    break;

            }
        }

        return foundDevice;

    }

    private static DEVICE DetermineDeviceFromIPodList() {

        DEVICE foundDevice = DEVICE.NUM_DEVICES;

        // Unlisted iPod models default to IPHONE5, a lower tier than the other families' fallback.
        if (SystemInfo.deviceModel.Contains("iPod")) {

            switch (SystemInfo.deviceModel) {

                case "iPod1,1": {
                    foundDevice = DEVICE.IPHONE2G;
                    break;
                }

                case "iPod2,1": {
                    foundDevice = DEVICE.IPHONE3G;
                    break;
                }

                case "iPod3,1": {
                    foundDevice = DEVICE.IPHONE3GS;
                    break;
                }

                case "iPod4,1": {
                    foundDevice = DEVICE.IPHONE4;
                    break;
                }

                case "iPod5,1": {
                    foundDevice = DEVICE.IPHONE4S;
                    break;
                }

                default:
                    foundDevice = DEVICE.IPHONE5;
                    break;

            }
        }

        return foundDevice;

    }
}
