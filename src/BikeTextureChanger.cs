using System;
using UnityEngine;

/// <summary>
/// Swaps this part's sprite for the same-index sprite of the selected bike's sheet. The index is
/// the number after the last underscore in the scene sprite's name.
/// </summary>
public class BikeTextureChanger : MonoBehaviour
{
    private void Awake()
    {
        this.mRender = base.GetComponent<SpriteRenderer>();
        string name = this.mRender.sprite.name;
        string[] array = name.Split(new string[]
        {
            "_"
        }, StringSplitOptions.RemoveEmptyEntries);
        // Throws on load if the sprite name does not end in _<number>.
        this.mSpriteIdx = int.Parse(array[array.Length - 1]);
    }
    public void Start()
    {
        // Runs once. Later bike type changes do not re-skin this part.
        Sprite[] array = BikeScript.BikeSprites[this.mBike.BikeType];
        this.mRender.sprite = array[this.mSpriteIdx];
    }
    public BikeScript mBike;
    private int mSpriteIdx;
    private SpriteRenderer mRender;
}
