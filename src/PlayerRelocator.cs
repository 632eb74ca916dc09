/*
 * Puts the rider and bike back in play. Update triggers a recovery on the R key, on release of the
 * recover button, or when the static flag is set. The player is moved to the current timing stage,
 * or else to the scene start point. RestorePlayerAt counts a try, restores poses through the
 * BodyResetter base, reattaches the rider's joints and resets the bike's flip counters.
 */
using UnityEngine;

public class PlayerRelocator : BodyResetter
{

    #region Public fields
    /// <summary>
    /// Any code can set this to request a recovery; Update clears it after every frame, whether or
    /// not a recovery ran.
    /// </summary>
    public static bool mRecoverInNextFrame = false;
    #endregion

    #region Constructors
    public PlayerRelocator()
    {

    }
    #endregion

    #region Public methods
    /// <summary>
    /// Restores the position and rotations of all player's parts.
    /// </summary>
    public void RestorePlayerAt(Vector3 pNewPos)
    {
        // Every restore counts as one more try in the current race, including restores in place.
        GameManager.Instance.mCurrentRaceNumTries += 1;
        RestorePoses(gameObject, pNewPos, true, false);
        // Joints are re-enabled after the poses are restored, so a rider that fell is reattached
        // to the bike.
        GameManager.Instance.Rider.FixJoints();

        if (GameManager.Instance.Bike != null)
        {
            GameManager.Instance.Bike.ResetFlipCounters(true);
        }

    }

    public void RestorePlayerInCurrentPos()
    {
        // The player is restored two units above the rider's current position.
        Vector3 newPos = GameManager.Instance.Rider.transform.position + Vector3.up * 2;
        RestorePlayerAt(newPos);
    }

    public void RestorePlayerInLastTimingStage()
    {
        // ReferenceEquals bypasses Unity's overloaded null check, so a destroyed stage object that
        // is still referenced passes this test.
        if (!ReferenceEquals(GameManager.Instance.CurrentTimingStage, null))
        {
            RestorePlayerAt(GameManager.Instance.CurrentTimingStage.transform.position + new Vector3(0, 1, 0));
        }
        else if (GameManager.Instance.mCurrentSceneStartPoint.HasValue)
        {
            // Only x and y of the start point are used, so z becomes 0.
            RestorePlayerAt(new Vector3(GameManager.Instance.mCurrentSceneStartPoint.Value.x, GameManager.Instance.mCurrentSceneStartPoint.Value.y));
        }

        // The dying time is reset even when neither position exists and nothing was restored.
        GameManager.Instance.mPlayerDyingTime = 0f;
    }
    #endregion

    #region Private methods
    private void Update()
    {
        if (mRecoverInNextFrame || Input.GetKeyDown(KeyCode.R) || GameInput.GetButtonUp(GameInput.eGameAction.ButtonRecover))
        {
            RestorePlayerInLastTimingStage();
        }
        mRecoverInNextFrame = false;
    }
    #endregion
}
