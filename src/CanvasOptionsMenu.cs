/*
 * Runs the options screen, where each choice is a pair of panels tinted SelectedColor or
 * RegularColor and backed by a UserSettings value. Awake finds the widgets by child name. Start
 * replays the stored settings through the same click handlers so tint and value agree, and each
 * handler writes its setting as soon as it is clicked. Choosing touch input shows the throttle
 * panel and hides the gamepad mapping panel, and choosing gamepad does the reverse. GoToMainMenu
 * saves the settings and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasOptionsMenu : MonoBehaviour {

    GameManager GM;

    public Color SelectedColor = Color.red;
    public Color RegularColor = Color.white;

    private GameObject mPanelThrottle;
    private GameObject mPanelGamePad;
    private Toggle mUseGyroscopeToggle;
    private Image mThrottlePanelAutomatic;
    private Image mThrottlePanelManual;
    private Image mDifficultyEasyPanel;
    private Image mDifficultyHardPanel;
    private Image mControllerGamePadPanel;
    private Image mControllerTouchButtonsPanel;

    private Text mDetectedGamepads;
    private Dropdown mGamepadMappingsCombo;
    
    void Awake()
    {
        this.GM = GameManager.Instance;

        GameObject panelController = transform.Find("PanelController").gameObject;
        // Children are matched by exact name. Any that are missing leave their field null, and the
        // first handler that tints it will throw.
        foreach (Transform child in panelController.transform)
        {
            if(child.gameObject.name== "PanelGamepad")
                this.mControllerGamePadPanel= child.gameObject.GetComponent<Image>();
            else if (child.gameObject.name == "PanelTouchButtons")
                this.mControllerTouchButtonsPanel = child.gameObject.GetComponent<Image>();
            else if (child.gameObject.name == "ToggleGyroscope")
                this.mUseGyroscopeToggle = child.gameObject.GetComponent<Toggle>();
        }

        this.mPanelThrottle = transform.Find("PanelThrottle").gameObject;
        foreach (Transform childT in this.mPanelThrottle.transform)
        {
            if (childT.gameObject.name == "PanelAutomatic")
                this.mThrottlePanelAutomatic = childT.gameObject.GetComponent<Image>();
            else if (childT.gameObject.name == "PanelManual")
                this.mThrottlePanelManual = childT.gameObject.GetComponent<Image>();
        }

        GameObject panelDifficulty = transform.Find("PanelDifficulty").gameObject;
        foreach (Transform childD in panelDifficulty.transform)
        {
            if (childD.gameObject.name == "PanelEasy")
                this.mDifficultyEasyPanel = childD.gameObject.GetComponent<Image>();
            else if (childD.gameObject.name == "PanelHard")
                this.mDifficultyHardPanel = childD.gameObject.GetComponent<Image>();
        }

        this.mPanelGamePad = transform.Find("PanelGamepadMapping").gameObject;
        foreach (Transform childG in this.mPanelGamePad.transform)
        {
            if (childG.gameObject.name == "MappingsDropdown")
                this.mGamepadMappingsCombo = childG.gameObject.GetComponent<Dropdown>();            
        }

        this.mDetectedGamepads= transform.Find("DetectedGamepads").GetComponent<Text>();
    }
	
	// Use this for initialization
	void Start () {
        // Calling the click handlers sets the tints, panel visibility and UserSettings together,
        // rewriting each setting with the value it already holds.
        if (UserSettings.AutomaticThrottle)
            ThrottleAutomaticClicked();
        else
            ThrottleManualClicked();

        if (UserSettings.DifficultyEasy)
            DifficultyEasyClicked();
        else
            DifficultyHardClicked();

        // Only this pair changes which of the throttle and gamepad mapping panels is visible.
        if (UserSettings.UseTouchInput)
            ControllerTouchButtonsClicked();
        else
            ControllerGamepadClicked();

        this.mUseGyroscopeToggle.isOn = UserSettings.UseGyroscopeToControlBike;

        // The enum's number is used directly as the dropdown index. It round-trips only while the
        // enum values match the indices handled in GamePadMappingsComboValueChanged: 0 XBoxOne, 1
        // PS4, 2 XBox360, 3 PS3.
        this.mGamepadMappingsCombo.value = (int)UserSettings.GamePadMappings;

        // Lists each joystick name Unity reports, each on its own line under the heading.
        var detectedJoysticks = "Detected Gamepads:\n";
        foreach (var item in Input.GetJoystickNames())        
            detectedJoysticks += item + "\n";        
        mDetectedGamepads.text = detectedJoysticks;
    }

    public void ThrottleAutomaticClicked()
    {
        mThrottlePanelAutomatic.color = SelectedColor;
        mThrottlePanelManual.color = RegularColor;

        UserSettings.AutomaticThrottle = true;
    }

    public void ThrottleManualClicked()
    {
        mThrottlePanelAutomatic.color = RegularColor;
        mThrottlePanelManual.color = SelectedColor;

        UserSettings.AutomaticThrottle = false;
    }

    public void UseGyroscopeChanged()
    {
        // Reads the toggle itself, so the setting takes the toggle's state after the change.
        UserSettings.UseGyroscopeToControlBike = this.mUseGyroscopeToggle.isOn;
    }

    public void DifficultyEasyClicked()
    {
        mDifficultyEasyPanel.color = SelectedColor;
        mDifficultyHardPanel.color = RegularColor;

        UserSettings.DifficultyEasy = true;
    }

    public void DifficultyHardClicked()
    {
        mDifficultyEasyPanel.color = RegularColor;
        mDifficultyHardPanel.color = SelectedColor;

        UserSettings.DifficultyEasy = false;
    }

    public void ControllerGamepadClicked()
    {
        mControllerGamePadPanel.color = SelectedColor;
        mControllerTouchButtonsPanel.color = RegularColor;

        this.mPanelThrottle.SetActive(false);
        this.mPanelGamePad.SetActive(true);

        UserSettings.UseTouchInput = false;
    }

    public void ControllerTouchButtonsClicked()
    {
        mControllerGamePadPanel.color = RegularColor;
        mControllerTouchButtonsPanel.color = SelectedColor;

        this.mPanelThrottle.SetActive(true);
        this.mPanelGamePad.SetActive(false);

        UserSettings.UseTouchInput = true;
    }

    public void GamePadMappingsComboValueChanged()
    {
        // Index 1 is PS4 and index 2 is XBox360. Any index outside 0 to 3 leaves the stored
        // mapping as it was.
        switch (this.mGamepadMappingsCombo.value)
        {
            case 0:
                UserSettings.GamePadMappings = GameInput.eGamePadMappings.XBoxOne;
                break;
            case 2:
                UserSettings.GamePadMappings = GameInput.eGamePadMappings.XBox360;
                break;
            case 1:
                UserSettings.GamePadMappings = GameInput.eGamePadMappings.PS4;
                break;
            case 3:
                UserSettings.GamePadMappings = GameInput.eGamePadMappings.PS3;
                break;
            default:
                break;
        }
    }

    public void GoToMainMenu()
    {
        // Settings are written as each handler runs, but this class calls Save only here, so
        // leaving the screen another way does not save them.
        UserSettings.Save();

        GameManager.Instance.SetGameState(GameState.MAIN_MENU);
    }
}
