/*
 * Draws an immediate-mode progress bar while the game state is GAME. It shows a gray start dot,
 * one colored dot per timing stage except the last, an end dot, and a rider icon placed by the
 * rider's world X. GetProgressXCoord maps world X into the cached screen rect of this object's
 * RectTransform, using start and finish line X read lazily from GameManager. SceneChanged clears
 * those cached bounds so the new scene's lines are read. The screen rect is refreshed on Awake, on
 * SceneChanged and whenever the RectTransform's dimensions change.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour
{
	//Texture for each progress dot
	public Texture DotTexture;

    //Texture for the player's rider icon
    public Texture RiderTexture;
	
	//World X-coordinate for the first dot
	private float? mMinXWorldCoords = null;

	//World X-coordinate for the last dot
	private float? mMaxXWorldCoords = null;

    //Screen space rect
    private Rect mRectScreenCoords;

    /// <summary>
    /// Running SceneChanged here clears the bounds and fills the screen rect before the first
    /// OnGUI.
    /// </summary>
    private void Awake()
    {
        SceneChanged();
    }
	
	public void SceneChanged()
	{
		mMinXWorldCoords = null;
		mMaxXWorldCoords = null;

        RefreshRectScreenCoords();
	}

	private float GetProgressXCoord(float pWorldX)
	{
		// Each bound is read once and then kept until the next SceneChanged, and it stays unset
		// while GameManager has no line for it.
		if (!mMinXWorldCoords.HasValue && GameManager.Instance.mCurrentSceneStartLine != null)
		{
            mMinXWorldCoords = GameManager.Instance.mCurrentSceneStartLine.transform.position.x;
		}
		if (!mMaxXWorldCoords.HasValue && GameManager.Instance.mCurrentSceneFinishLine != null)
		{
			mMaxXWorldCoords = GameManager.Instance.mCurrentSceneFinishLine.transform.position.x;
		}
		float diff = mMaxXWorldCoords.Value - mMinXWorldCoords.Value;
		// The fraction is clamped to 0..1, so a rider before the start or past the finish sits at
		// the bar's ends. For example, start 0, finish 200 and world X 50 give 0.25.
		float perc = Mathf.Max(0.0f, Mathf.Min(1.0f, (pWorldX - mMinXWorldCoords.Value) / diff));
        int x_border_offset = 30;
        // A 30-pixel inset is kept on both sides. With rect x 100 and width 460, a fraction of
        // 0.25 gives 100 + 30 + 0.25 * 400 = 230.
        return mRectScreenCoords.x + x_border_offset + perc * (mRectScreenCoords.width - x_border_offset * 2);
	}

    private void RefreshRectScreenCoords()
    {
        RectTransform rectTransform = transform as RectTransform;
        mRectScreenCoords = UIUtils.RectTransformToScreenSpace(rectTransform);
    }

    private void OnRectTransformDimensionsChange()
    {
        RefreshRectScreenCoords();
    }

	void OnGUI () 
	{
        if (GameManager.Instance.gameState != GameState.GAME)
        {
            return;
        }

        float dot_diameter = mRectScreenCoords.height / 10;
        float dot_offset = dot_diameter / 2;
        // The dot diameter is one tenth of the rect height, and subtracting the radius puts each
        // dot's center two thirds of the way down the rect from its y.
        float yCoord = mRectScreenCoords.y + (mRectScreenCoords.height / 2) + (mRectScreenCoords.height / 6) - dot_offset;
        float xCoord;
		
        //Draw the first dot
		xCoord = mMinXWorldCoords.HasValue ? GetProgressXCoord(mMinXWorldCoords.Value) : 0;
        Color oldColor = GUI.color;
        GUI.color = Color.gray;
        // Until the start bound has been read, the first dot is drawn at screen X 0.
        GUI.DrawTexture(new Rect(xCoord - dot_offset, yCoord, dot_diameter, dot_diameter), DotTexture);

		//Draw the middle dots
		for (int i = 0; i < UserProgress.mCurrentSceneTimingStages.Count - 1; ++i)
		{
			// The loop stops one short of the stage count, so the last stage gets no dot of its
			// own. A stage with a time is green if it beat the record and red if not, and a stage
			// without a time is white.
			TimingStage stage = UserProgress.mCurrentSceneTimingStages[i];
			xCoord = GetProgressXCoord(stage.transform.position.x);
			if (stage.HasTime)
			{
				if (stage.RecordBeaten)
				{
					GUI.color = Color.green;
				}
				else
				{
					GUI.color = Color.red;
				}
			}
			else
			{
				GUI.color = Color.white;
			}
            GUI.DrawTexture(new Rect(xCoord - dot_offset, yCoord, dot_diameter, dot_diameter), DotTexture);
		}
		
		//Draw the last dot
        GUI.color = oldColor;
        // The end dot uses the GUI color saved before drawing, not a stage color.
        xCoord = mMaxXWorldCoords.HasValue ? GetProgressXCoord(mMaxXWorldCoords.Value) : 0;
        GUI.DrawTexture(new Rect(xCoord - dot_offset, yCoord, dot_diameter, dot_diameter), DotTexture);
		
        //draw the player's icon
        int icon_width = 40;
        int icon_height = 30;
        xCoord = GetProgressXCoord(GameManager.Instance.Rider.transform.position.x);
        // The 40x30 icon is centered on the rider's X, and its bottom edge sits at the dots'
        // center height.
        GUI.DrawTexture(new Rect(xCoord - icon_width/2, yCoord - icon_height + dot_offset, icon_width, icon_height), RiderTexture);
	}

    void Update()
    {
    }
}
