/*
 * Holds the user options as static state. SetScreen applies a screen size.
 */
using UnityEngine;

public class Settings
{
    public static bool Sound { get; set; }
    public static bool Music { get; set; }
    public static bool Clownshoes { get; set; }

    public static ScreenSizes ScreenSize = ScreenSizes.Full;

    public enum ScreenSizes
    {
        Small,
        Medium,
        Full
    }

    public static void SetScreen(ScreenSizes size)
    {
        ScreenSize = size;

        // Fullscreen
        if (size == ScreenSizes.Full)
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true, Screen.resolutions[0].refreshRate);

        // Windowed
        else
        {
            // Integer arithmetic, with the multiply done first. For a width of 1920, Medium gives
            // 1280 and Small gives 640.
            int targetWidth = (size == ScreenSizes.Small ? 1 : 2) * Screen.currentResolution.width / 3;
            int mult = 1;
            // Finds the largest multiple of 320 that fits. For a target of 1280, 320*4 fits and
            // 320*5 does not, so the window is 1280x720. A target of 640 gives 640x360.
            for (int i = 0; i < 40; i++)
            {
                if (320 * i <= targetWidth)
                    mult = i;
                else
                    break;
            }
            Screen.SetResolution(320 * mult, 180 * mult, false, Screen.resolutions[0].refreshRate);
        }
    }
}
