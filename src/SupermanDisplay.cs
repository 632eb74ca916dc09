using UnityEngine;

/// <summary>
/// Controls superman display when stunt inflight
/// </summary>
public class SupermanDisplay : MonoBehaviour
    {
    #region public properties

    /// <summary>
    /// Returns whether the SuperMan animation is currently visible
    /// </summary>
    public bool IsDoingStunt
        {
        // Visibility of this object itself stands for the stunt state, so OnUpdate toggles it.
        get
            {
            // the imageSuperMan game object is assumed to be disabled by default 
            return gameObject.activeInHierarchy;
            }
        }

    #endregion

    // Use this for initialization
    private void Start ()
        {
        SceneChanged();
        }

    public void SceneChanged()
        {
        gameObject.SetActive(false);
        }

    /// <summary>
    /// Called every Update
    /// </summary>
    public void OnUpdate()
        {
        // first race before first jump has no super man sprite in game
        if (GameManager.Instance.Rider.IsDoingStuntSuperMan && !IsDoingStunt &&
            GameManager.Instance.mRaceTimeSeconds > 2)
            {
            gameObject.SetActive(true);
            }

        if(!GameManager.Instance.Rider.IsDoingStuntSuperMan && IsDoingStunt)
            {
            gameObject.SetActive(false);
            }

        }

    }
