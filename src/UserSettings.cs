/*
 * Keeps the player's control and difficulty settings in static fields backed by ZPlayerPrefs. Load
 * reads each stored value once per run and falls back to a default when a key is missing. Each
 * property setter updates its field and writes the key immediately, and Save calls
 * ZPlayerPrefs.Save.
 */
using UnityEngine;

public class UserSettings
{
    /// <summary>
    /// Set by the first Load, so later calls return without rereading storage.
    /// </summary>
    private static bool mSettingsLoaded = false;
    private static bool mAutomaticThrottle = false;
    private static bool mUseGyroscopeToControlBike = false;
    static bool mDifficultyEasy = true;
    static bool mUseTouchInput = true;
    /// <summary>
    /// Not loaded or saved here, so it starts at 2 on every run.
    /// </summary>
    public static float GyroscopeSensitivity = 2f;

    public static GameInput.eGamePadMappings mGamePadMappings = GameInput.eGamePadMappings.XBoxOne;

    public static bool AutomaticThrottle
    {
        get { return UserSettings.mAutomaticThrottle; }

        set
        {
            mAutomaticThrottle = value;
            ZPlayerPrefs.SetInt("AutomaticThrottle", (value ? 1 : 0));
        }
    }

    public static bool UseGyroscopeToControlBike
    {
        get { return UserSettings.mUseGyroscopeToControlBike; }

        set
        {
            mUseGyroscopeToControlBike = value;
            ZPlayerPrefs.SetInt("UseGyroscopeToControlBike", (value ? 1 : 0));
        }
    }

    public static bool DifficultyEasy
    {
        get { return mDifficultyEasy; }

        set
        {
            mDifficultyEasy = value;
            // Stored inverted: 0 means easy and 1 means not easy, and Load reads it back the same
            // way.
            ZPlayerPrefs.SetInt("DifficultyLevel", (value ? 0 : 1));
        }
    }

    public static GameInput.eGamePadMappings GamePadMappings
    {
        get { return mGamePadMappings; }

        set
        {
            mGamePadMappings = value;
            // Stored as the enum's integer value and cast straight back in Load, so reordering the
            // enum members changes what saved numbers mean.
            ZPlayerPrefs.SetInt("GamePadMappings", (int)value);
        }
    }

    public static bool UseTouchInput
    {
        get { return UserSettings.mUseTouchInput; }

        set
        {
            mUseTouchInput = value;
            ZPlayerPrefs.SetInt("UseTouchInput", (value ? 1 : 0));
        }
    }

    public static void Load()
    {
        if (mSettingsLoaded)
            return;

        mSettingsLoaded = true;

        // Each default is assigned before its lookup, so a missing key yields false, false, easy,
        // touch on and XBoxOne.
        mAutomaticThrottle = false;
        if (ZPlayerPrefs.HasKey("AutomaticThrottle"))
            mAutomaticThrottle = ZPlayerPrefs.GetInt("AutomaticThrottle") == 1 ? true : false;

        mUseGyroscopeToControlBike = false;
        if (ZPlayerPrefs.HasKey("UseGyroscopeToControlBike"))
            mUseGyroscopeToControlBike = ZPlayerPrefs.GetInt("UseGyroscopeToControlBike") == 1 ? true : false;

        mDifficultyEasy = true;
        if (ZPlayerPrefs.HasKey("DifficultyLevel"))
            mDifficultyEasy = ZPlayerPrefs.GetInt("DifficultyLevel") == 0 ? true : false;

        mUseTouchInput = true;
        if (ZPlayerPrefs.HasKey("UseTouchInput"))
            mUseTouchInput = ZPlayerPrefs.GetInt("UseTouchInput") == 1 ? true : false;

        mGamePadMappings = GameInput.eGamePadMappings.XBoxOne;
        if (ZPlayerPrefs.HasKey("GamePadMappings"))
            mGamePadMappings = (GameInput.eGamePadMappings)ZPlayerPrefs.GetInt("GamePadMappings");
    }

    public static void Save()
    {
        ZPlayerPrefs.Save();
    }
}
