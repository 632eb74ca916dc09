/*
 * Shows a level intro made of a location logo and "Round n / 3" text, and starts an Animator clip
 * on Start. SceneChanged activates the object, asks GameManager for the current scene's location
 * and round, picks the matching sprite, resizes the logo and sets the text. AnimationFinished
 * hides the object again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStartDisplay : MonoBehaviour {

    public Sprite IguazuSprite;
    public Sprite AustraliaSprite;
    public Sprite ArgentinaSprite;
    public Sprite YosemiteSprite;
    public Sprite CancunSprite;
    public Sprite SanFranciscoSprite;
    public Sprite SpainSprite;
    public Sprite ChinaSprite;

    private Image mLogoImage;
    private Text mRoundText;

    void Start()
    {
        // Start and SceneChanged each look up the child widgets if they are missing, so either one
        // can run first.
        if (mLogoImage == null || mRoundText == null)
        {
            RefreshObjs();
        }
        gameObject.GetComponent<Animator>().Play("LevelStartDisplay");
    }

    void RefreshObjs()
    {
        // Only direct children are checked, and their names must match exactly. A missing child
        // leaves its field null.
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "Logo")
            {
                mLogoImage = child.gameObject.GetComponent<Image>();
            }
            else if (child.gameObject.name == "RoundText")
            {
                mRoundText = child.gameObject.GetComponent<Text>();
            }
        }
    }
	
	public void SceneChanged()
	{
        if (mLogoImage == null || mRoundText == null)
        {
            RefreshObjs();
        }
        
        // The object is activated before the switch so that an unlisted location can turn it off
        // again, although the size and text below are still set.
        gameObject.SetActive(true);
		switch (GameManager.Instance.GetSceneLocation(GameManager.Instance.CurrentScene.name))
        {
            case WorldMap.eLocation.Argentina:
                mLogoImage.sprite = ArgentinaSprite;
                break;
            case WorldMap.eLocation.Australia:
                mLogoImage.sprite = AustraliaSprite;
                break;
            case WorldMap.eLocation.China:
                mLogoImage.sprite = ChinaSprite;
                break;
            case WorldMap.eLocation.Iguazu:
                mLogoImage.sprite = IguazuSprite;
                break;
            case WorldMap.eLocation.SanFrancisco:
                mLogoImage.sprite = SanFranciscoSprite;
                break;
            case WorldMap.eLocation.Spain:
                mLogoImage.sprite = SpainSprite;
                break;
            case WorldMap.eLocation.Yosemite:
                mLogoImage.sprite = YosemiteSprite;
                break;
            case WorldMap.eLocation.Cancun:
                mLogoImage.sprite = CancunSprite;
                break;
            default:
                gameObject.SetActive(false);
                break;
        }

        // The logo rect takes the image's preferred size times pixelsPerUnit. For example, 256 x
        // 128 at 1 unit per pixel gives 256 x 128.
        mLogoImage.rectTransform.sizeDelta = new Vector2(mLogoImage.preferredWidth * mLogoImage.pixelsPerUnit, mLogoImage.preferredHeight * mLogoImage.pixelsPerUnit);

        int sceneIdx = GameManager.Instance.GetSceneRoundIdx(GameManager.Instance.CurrentScene.name);
        // The round index is zero-based, so index 0 shows "Round 1 / 3".
        mRoundText.text = string.Format("Round {0} / 3", sceneIdx + 1);
	}

	public void AnimationFinished()
	{
		gameObject.SetActive(false);
	}
}
