/*
 * Finds the exit and buy buttons and their labels in Start. Each frame it sets their localized
 * texts from the purchase flag: the buy button stays interactable until the pass is purchased, and
 * after that both buttons say thank you.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCanvasPanelScript : MonoBehaviour
    {
    #region privates

    private Button mExitButton;
    private Button mSoundsGoodButton;
    private Text mExitButtonText;
    private Text mSoundsGoodButtonText;

    #endregion

    // Use this for initialization
    void Start ()
        {
        // Children are found by exact name; a missing child makes Find return null and the
        // GetComponent call throw.
        mExitButton = transform.Find("ButtonExit").GetComponent<Button>();
        mExitButtonText = mExitButton.transform.Find("Text").GetComponent<Text>();
        mSoundsGoodButton = transform.Find("ButtonBuy").GetComponent<Button>();
        mSoundsGoodButtonText = mSoundsGoodButton.transform.Find("Text").GetComponent<Text>();
        }
	
	// Update is called once per frame
	void Update ()
        {
        if(mExitButtonText != null)
            {
            // Rechecked every frame, so the labels change as soon as the purchase flag flips.
            if(Purchaser.LegendsEnduroPassPurchased)
                {
                mExitButtonText.text = LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_THANK_YOU);
                }
            else
                {
                mExitButtonText.text = LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_NO_THANKS);
                }
            }

        if (mSoundsGoodButtonText != null)
            {
            if (!Purchaser.LegendsEnduroPassPurchased)
                {
                mSoundsGoodButtonText.text = LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_SOUNDS_GOOD);
                mSoundsGoodButton.interactable = true;
                }
            else
                {
                mSoundsGoodButtonText.text = LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_THANK_YOU);
                // After purchase the buy button stays visible but can't be pressed.
                mSoundsGoodButton.interactable = false;
                }
            }

        }
    }
