/*
 * Swaps this rider part's sprite for the sprite with the same index in the chosen colour set. The
 * index comes from the sprite name in Awake, and Start picks the sprite from Rider.RiderSprites.
 */
using UnityEngine;

public class RiderTextureChanger : MonoBehaviour
{

    #region Public fields
    public Rider mRider;
    #endregion

    #region Private fields
    private int mSpriteIdx;
    private SpriteRenderer mRender;
    #endregion

    #region Constructors
    public RiderTextureChanger()
    {
    }
    #endregion

    #region Private methods
    void Awake()
    {
        mRender = GetComponent<SpriteRenderer>();

        string spriteName = mRender.sprite.name;
        var splitted = spriteName.Split(new string[] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
        // The number after the last underscore is the index, so "Part_12" gives 12. A non-numeric
        // suffix makes int.Parse throw.
        mSpriteIdx = int.Parse(splitted[splitted.Length - 1]);
    }

    public void Start()
    {
        // Needs the dictionary already filled by a Rider's Awake.
        Sprite[] sprites = Rider.RiderSprites[mRider.Ridertype];

        mRender.sprite = sprites[mSpriteIdx];
    }
    #endregion
}
