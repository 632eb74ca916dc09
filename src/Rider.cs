/*
 * Holds the rider's ragdoll to the bike and switches its joints every physics step for leaning,
 * stunts and falls. Awake loads the four colour sprite sets once into a static dictionary. It then
 * finds the head, arm and foot parts as siblings under the parent and keeps the hinge joint on
 * each that connects to "Bike1_Main". FixedUpdate reads the steering axis and stunt buttons,
 * releases feet or hands while a stunt is held, and reattaches them afterwards unless the joints
 * are broken. BreakJoints and FixJoints switch the fallen state, and the rider type is stored in
 * ZPlayerPrefs as the enum name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles the Rider parts and joints
/// </summary>
public class Rider : GameComponentBase
{

    #region Enums
    public enum eRiderType
    {
        Red,
        Green,
        Blue,
        Orange
    }
    #endregion

    #region Serialized inspector fields
    public Sprite RiderRed;
    public Sprite RiderGreen;
    public Sprite RiderBlue;
    public Sprite RiderOrange;
    #endregion

    #region Private variables
    private eRiderType mRiderType = eRiderType.Blue;
    /// <summary>
    /// This offset is added to both hand joints' original connected anchors by HandsAnchorOffset.
    /// </summary>
    private Vector2 mHandsAnchorOffset = Vector2.zero;
    private Rigidbody2D mRigidBody;
    public GameObject mHead;
    private GameObject mHand;
    private GameObject mHandBack;
    private GameObject mFoot;
    private Vector2 mHandJointOriginalAnchor;
    private Vector2 mHandJointBackOriginalAnchor;
    #endregion

    #region Public variables
    /// <summary>
    /// Shared by every Rider and by RiderTextureChanger; the first Rider Awake fills it.
    /// </summary>
    public static Dictionary<eRiderType, Sprite[]> RiderSprites = new Dictionary<eRiderType, Sprite[]>();
    public bool IsDoingStuntSuperMan;
    public bool IsDoingStuntNoHands;
    #endregion

    #region Private joints
    private HingeJoint2D HandJoint;
    private HingeJoint2D HandBackJoint;
    private HingeJoint2D FootJoint;
    private SpringJoint2D[] SpringJoints;
    private DistanceJoint2D[] DistanceJoints;
    /// <summary>
    /// Set by BreakJoints and cleared by FixJoints. While it is set, FixedUpdate does not reattach
    /// any joint.
    /// </summary>
    private bool mJointsBroken;
    #endregion

    #region Properties
    public Vector2 HandsAnchorOffset
    {
        get
        {
            return mHandsAnchorOffset;
        }
        set
        {
            mHandsAnchorOffset = value;
            // Anchors are set relative to the values captured in Awake, not the current ones, so
            // repeated sets do not add up. Setting (0.1, 0) twice leaves each anchor at its
            // original plus (0.1, 0).
            HandJoint.connectedAnchor = mHandJointOriginalAnchor + value;
            HandBackJoint.connectedAnchor = mHandJointBackOriginalAnchor + value;
        }
    }
    /// <summary>
    /// Selects the current rider shape/color by choosing parts made for each one
    /// </summary>
    public eRiderType Ridertype
    {
        get
        {
            return mRiderType;
        }
        set
        {
            mRiderType = value;
        }
    }

    public bool HasFallen
    {
        get
        {
            return mJointsBroken;
        }
    }
    #endregion

    #region Methods
    void Awake()
    {
        mRigidBody = GetComponent<Rigidbody2D>();

        // The count check limits loading to the first Rider's Awake. It also keeps Dictionary.Add
        // from throwing on a duplicate key.
        if (Rider.RiderSprites.Count == 0)
        {
            Sprite[] sprites;
            // Blue uses the folder without a colour suffix.
            sprites = Resources.LoadAll<Sprite>("Riders/RiderParts");
            Rider.RiderSprites.Add(Rider.eRiderType.Blue, sprites);

            sprites = Resources.LoadAll<Sprite>("Riders/RiderParts_Green");
            Rider.RiderSprites.Add(Rider.eRiderType.Green, sprites);

            sprites = Resources.LoadAll<Sprite>("Riders/RiderParts_Orange");
            Rider.RiderSprites.Add(Rider.eRiderType.Orange, sprites);

            sprites = Resources.LoadAll<Sprite>("Riders/RiderParts_Red");
            Rider.RiderSprites.Add(Rider.eRiderType.Red, sprites);
        }

        // The parts are looked up by name as children of this rider's parent, so they are siblings
        // of this object.
        mHead = transform.parent.Find("RiderParts_Head").gameObject;
        mHand = transform.parent.Find("RiderParts_LowerArm").gameObject;
        mHandBack = transform.parent.Find("RiderParts_LowerArm_Back").gameObject;
        mFoot = transform.parent.Find("RiderParts_Foot").gameObject;

        HingeJoint2D[] joints;

        joints = mHand.GetComponents<HingeJoint2D>();
        foreach (var joint in joints)
        {
            // Only the hinge connected to the body named "Bike1_Main" is kept. If none matches,
            // the field stays null.
            if (joint.connectedBody.name == "Bike1_Main")
            {
                HandJoint = joint;
                // Turning off auto-configure keeps connectedAnchor fixed, so the value captured
                // next stays the base for HandsAnchorOffset.
                HandJoint.autoConfigureConnectedAnchor = false;
                mHandJointOriginalAnchor = HandJoint.connectedAnchor;
                break;
            }
        }

        joints = mHandBack.GetComponents<HingeJoint2D>();
        foreach (var joint in joints)
        {
            if (joint.connectedBody.name == "Bike1_Main")
            {
                HandBackJoint = joint;
                HandBackJoint.autoConfigureConnectedAnchor = false;
                mHandJointBackOriginalAnchor = HandBackJoint.connectedAnchor;
                break;
            }
        }

        joints = mFoot.GetComponents<HingeJoint2D>();
        foreach (var joint in joints)
        {
            if (joint.connectedBody.name == "Bike1_Main")
            {
                FootJoint = joint;
                FootJoint.autoConfigureConnectedAnchor = false;
                break;
            }
        }

        SpringJoints = GetComponents<SpringJoint2D>();
        DistanceJoints = GetComponents<DistanceJoint2D>();
    }

    public static eRiderType GetRiderTypeFromPlayerPrefs()
    {
        string typeString = string.Empty;

        if (ZPlayerPrefs.HasKey("RiderType", true))
        {
            typeString = ZPlayerPrefs.GetString("RiderType", true);
        }

        if (!string.IsNullOrEmpty(typeString))
        {
            // SaveRiderTypeToPlayerPrefs stores the enum name, which Enum.Parse turns back into
            // the value. Any other non-empty string makes Enum.Parse throw.
            return (eRiderType)System.Enum.Parse(typeof(eRiderType), typeString);
        }
        else
        {
            return eRiderType.Blue; // default
        }
    }

    public static void SaveRiderTypeToPlayerPrefs(eRiderType pType)
    {
        // Save in PlayerPrefs
        ZPlayerPrefs.SetString("RiderType", pType.ToString ());
    }

    void Start()
    {
        Ridertype = Rider.GetRiderTypeFromPlayerPrefs();
        IsDoingStuntSuperMan = false;
        IsDoingStuntNoHands = false;
    }

    public void SceneChanged()
    {
        // Starts at the parent, so every object under the rider's parent, this one included,
        // receives the notification.
        NotifySceneChangedRecursive(transform.parent.gameObject);
    }

    private void NotifySceneChangedRecursive(GameObject obj)
    {
        AdaptToSceneLighting adapt = obj.GetComponent<AdaptToSceneLighting>();
        if (adapt != null)
            adapt.SceneChanged();

        foreach (Transform child in obj.transform)
        {
            // Visits the whole hierarchy depth first.
            NotifySceneChangedRecursive(child.gameObject);
        }
    }

    void EnableHandJoints(bool pFront, bool pBack)
    {
        HandJoint.enabled = pFront;
        HandBackJoint.enabled = pBack;
    }

    void EnableFootJoints(bool pFront, bool pBack)
    {
        FootJoint.enabled = pFront;
    }

    void EnableSpringJoints(bool pEnable)
    {
        foreach (SpringJoint2D joint in SpringJoints)
            joint.enabled = pEnable;
    }

    void EnableDistanceJoints(bool pEnable)
    {
        foreach (DistanceJoint2D joint in DistanceJoints)
            joint.enabled = pEnable;
    }

    public void BreakJoints()
    {
        EnableHandJoints(false, false);
        EnableFootJoints(false, false);
        EnableSpringJoints(false);
        EnableDistanceJoints(false);

        mJointsBroken = true;
    }

    /// <summary>
    /// Distance joints stay off here. The next FixedUpdate turns on the one matching the steering
    /// input through UpdateDistanceJoints.
    /// </summary>
    public void FixJoints()
    {
        EnableHandJoints(true, true);
        EnableFootJoints(true, true);
        EnableSpringJoints(true);

        mJointsBroken = false;
    }

    /// <summary>
    /// Distance joints 0 and 2 act as forward and backward lean, and joint 1 is only ever disabled
    /// here, so at least three are needed. Forward input 1 gives distance 0.3, and 0.5 gives 0.45.
    /// Backward input -1 gives 0.3, and -0.5 gives 0.3 + 0.3 * 0.5 = 0.45.
    /// </summary>
    void UpdateDistanceJoints(float inputX)
    {
        if (mJointsBroken)
        {
            EnableDistanceJoints(false);
        }
        else if (inputX == 0)
        {
            EnableDistanceJoints(false);
        }
        else if (inputX > 0) // forward
        {
            DistanceJoints[0].enabled = true;
            DistanceJoints[0].distance = 0.3f + 0.3f * (1f - inputX);
            DistanceJoints[1].enabled = false;
            DistanceJoints[2].enabled = false;
        }
        else if (inputX < 0) // backwards
        {
            DistanceJoints[0].enabled = false;
            DistanceJoints[1].enabled = false;
            DistanceJoints[2].enabled = true;
            DistanceJoints[2].distance = 0.3f + 0.3f * Mathf.Abs(-1f - inputX);
        }
    }

    void FixedUpdate()
    {
        if (GameManager.Instance.Bike == null)
        {
            return;
        }

        float inputX = GameInput.GetAxis(GameInput.eGameAction.StickLeftRight);

        if (!BikeScript.BikeInputEnabled) inputX = 0f;

        // Both flags are cleared every step, so a stunt lasts only while its button is held in the
        // air with input enabled.
        IsDoingStuntSuperMan = false;
        IsDoingStuntNoHands = false;

        if (GameManager.Instance.Bike.BikeAtAir && BikeScript.BikeInputEnabled)
        {
            IsDoingStuntSuperMan = GameInput.GetButton(GameInput.eGameAction.ButtonStuntSuperman);
            IsDoingStuntNoHands = GameInput.GetButton(GameInput.eGameAction.ButtonStuntNoHands);
        }

        if (IsDoingStuntSuperMan)
        {
            IsDoingStuntSuperMan = true;
            EnableFootJoints(false, false);
            EnableSpringJoints(false);
            EnableDistanceJoints(false);
            // The foot is pushed back and up in every step the stunt is held.
            mFoot.GetComponent<Rigidbody2D>().AddForce(new Vector2(-100f, 50f));
        }
        else if (!mJointsBroken)
        {
            EnableSpringJoints(true);

            if (!FootJoint.enabled)
            {
                EnableFootJoints(true, true);
            }
        }

        if (IsDoingStuntNoHands)
        {
            EnableHandJoints(false, false);
            // Both hands get the same upward push every step while the stunt is held.
            mHand.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 250f));
            mHandBack.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 250f));
        }
        else if (!mJointsBroken)
        {
            if (!HandJoint.enabled || !HandBackJoint.enabled)
            {
                EnableHandJoints(true, true);
            }
        }

        // The distance joints stay off during the Superman stunt, since they were disabled above.
        if (!mJointsBroken && !IsDoingStuntSuperMan)
            UpdateDistanceJoints(inputX);
    }
    #endregion
}
