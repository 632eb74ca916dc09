/*
 * Swaps a bike sprite part for the same-numbered sprite of the bike's current model, once at
 * Start.
 */
using System;
using UnityEngine;

public class BikeTextureChanger : MonoBehaviour
{
    private void Awake()
    {
        this.mRender = base.GetComponent<SpriteRenderer>();
        string[] nameParts = this.mRender.sprite.name.Split(new string[]
        {
            "_"
        }, StringSplitOptions.RemoveEmptyEntries);
        // The text after the last underscore is the index, so a sprite named part_12 gives 12; a
        // name without a trailing number makes int.Parse throw.
        this.mSpriteIdx = int.Parse(nameParts[nameParts.Length - 1]);
    }
    public void Start()
    {
        this.mRender.sprite = BikeScript.BikeSprites[this.mBike.BikeType][this.mSpriteIdx];
    }
    public BikeScript mBike;
    private int mSpriteIdx;
    private SpriteRenderer mRender;
}
