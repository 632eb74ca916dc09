/*
 * Runs a bike-and-rider selection screen. Awake finds the named child widgets and hooks the
 * play-button lock's shop event. Start takes the rider, bike and bike audio from GameManager,
 * restores the saved bike and rider types, and collects the texture changers under each one's
 * parent. The Next/Previous methods step through the type enums with wraparound and re-run those
 * texture changers. Bike changes also bounce the bike and call RefreshBikeInfo, which updates the
 * name, the stat sliders and the play-button lock. Play saves the cached types and moves to the
 * world map, and closing the shop re-checks the lock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CanvasConfigurePlayer : MonoBehaviour
{

	[HideInInspector]
	public Rider mRider;
	
	[HideInInspector]
	public BikeScript mBike;
	
	[HideInInspector]
	public BikeAudioMixer mBikeAudio;

	/// <summary>
	/// Cached copies of the chosen types that Play saves. The color methods and RefreshBikeInfo
	/// keep them in step with mRider and mBike.
	/// </summary>
	Rider.eRiderType mRiderType;
	BikeScript.eBiketype mBikeType;

	Text mTextBikeName;
	Text mTextEngineType;
	Slider mSliderPower;
	Slider mSliderSpeed;
	Slider mSliderWeight;
	Slider mSliderTraction;
	Slider mSliderHandling;
	Slider mSliderBrakes;
	Button mButtonPlay;
	DisableButtonIfNotLikedFacebook mButtonPlayLock;

	public GameObject mShopCanvas;
	
	/// <summary>
	/// Start fills these lists. Each entry's Start is called again when the matching type changes,
	/// so the textures follow the new selection.
	/// </summary>
	List<RiderTextureChanger> mRiderTypeTextureChangerList = new List<RiderTextureChanger>();
	List<BikeTextureChanger> mBikeTextureChangerList = new List<BikeTextureChanger>();
		
	void Awake()
	{
		mTextBikeName = this.transform.Find("TextBikeName").GetComponent<Text>();
		mTextEngineType = this.transform.Find("TextEngineType").GetComponent<Text>();
		mSliderPower = this.transform.Find("PowerProgress").GetComponent<Slider>();
		mSliderSpeed = this.transform.Find("SpeedProgress").GetComponent<Slider>();
		mSliderWeight = this.transform.Find("WeightProgress").GetComponent<Slider>();
		mSliderTraction = this.transform.Find("TractionProgress").GetComponent<Slider>();
		mSliderHandling = this.transform.Find("HandlingProgress").GetComponent<Slider>();
		mSliderBrakes = this.transform.Find("BrakesProgress").GetComponent<Slider>();
		mButtonPlay = this.transform.Find("ButtonPlay").GetComponent<Button>();
		mButtonPlayLock = mButtonPlay.GetComponent<DisableButtonIfNotLikedFacebook>();

		mButtonPlayLock.OpenShopCanvas +=  MButtonPlayLock_OpenShopCanvas;
		
		// mShopCanvas is dereferenced here, so it must be assigned in the Inspector before Awake
		// runs.
		mShopCanvas.SetActive(false);
	}

	
	public void ShowShopCanvas()
	{
		mShopCanvas.SetActive(true);
	}
	
	public void HideShopCanvas()
	{
		mShopCanvas.SetActive(false);
		// Re-runs the lock logic after the shop closes, so anything bought or unlocked there is
		// reflected on the play button.
		RefreshBikeInfo();
	}
	
	void MButtonPlayLock_OpenShopCanvas (object sender, System.EventArgs e)
	{
		ShowShopCanvas();
	}
	
	/// <summary>
	/// Collects every T on pObj and all its descendants, depth first, appending to pResult without
	/// clearing it. ReferenceEquals skips Unity's overloaded null check, so only a plain null
	/// result is left out.
	/// </summary>
	void GetComponentRecursive<T>(GameObject pObj, List<T> pResult)
	{
		T lObj = pObj.GetComponent<T>();
		if(!System.Object.ReferenceEquals(lObj, null))
		{
			pResult.Add(lObj);
		}
		foreach (Transform child in pObj.transform) 
		{
			GetComponentRecursive(child.gameObject, pResult);
	    }
	}

	void Update ()
	{
		// Clears the static flag again on every frame, so the bike shown on this screen does not
		// react to player input.
		BikeScript.BikeInputEnabled = false;
	}

	void Start ()
	{
		mRider = GameManager.Instance.Rider;
		mBike = GameManager.Instance.Bike;
		mBikeAudio = GameManager.Instance.BikeAudio;
		
		GameManager.Instance.GamePlayFECanvasGameObject.SetActive(false);

		GameManager.Instance.Rider = mRider;
		GameManager.Instance.Bike = mBike;
		GameManager.Instance.BikeAudio = mBikeAudio;
		
		// GetComponentRecursive appends without clearing, so the list is emptied first to avoid
		// duplicates if Start runs again.
		mRiderTypeTextureChangerList.Clear();
		// The search starts at the parent, so changers on the rider's siblings are collected too.
		GetComponentRecursive(mRider.transform.parent.gameObject, mRiderTypeTextureChangerList);
		mBikeTextureChangerList.Clear();
		GetComponentRecursive(mBike.transform.parent.gameObject, mBikeTextureChangerList);
		
		// The saved types are applied before RefreshBikeInfo, so the first display already shows
		// the stored choice.
		mBike.BikeType = BikeScript.GetBikeTypeFromPlayerPrefs();
        mRider.Ridertype = Rider.GetRiderTypeFromPlayerPrefs();
		mRiderType = mRider.Ridertype;

		RefreshBikeInfo();
	}


	public void NextPlayerColor()
	{
		// Red and Orange are treated as the first and last values. Stepping past Orange wraps to
		// Red.
		if(mRider.Ridertype < Rider.eRiderType.Orange)
		{
			mRider.Ridertype++;
		}
		else
		{
			mRider.Ridertype = Rider.eRiderType.Red;
		}
		mRiderType = mRider.Ridertype;
		
		foreach (var item in mRiderTypeTextureChangerList) 
		{
			// Calling Start directly re-applies each changer's textures for the new rider type.
			item.Start();
		}
	}

	public void PreviousPlayerColor()
	{
		if(mRider.Ridertype > Rider.eRiderType.Red)
		{
			mRider.Ridertype--;
		}
		else
		{
			mRider.Ridertype = Rider.eRiderType.Orange;
		}
		mRiderType = mRider.Ridertype;
		
		foreach (var item in mRiderTypeTextureChangerList)
		{
			item.Start();
		}
	}

	/// <summary>
	/// Squares the ratio. For example, 50 against a maximum of 100 gives 0.25, and the best value
	/// gives 1. A pMax of zero yields NaN or infinity.
	/// </summary>
	float GetSquaredRatio( float pValue, float pMax )
	{
		float lResult = (pValue / pMax);
		return lResult*lResult;
	}

	void RefreshBikeInfo()
	{
		mBikeType = mBike.BikeType;
		mBikeAudio.CurrentBikeType = mBike.BikeType;
		mBikeAudio.MyStart(mBike.BikeType);
		foreach (var item in mBikeTextureChangerList) 
		{
			item.Start();
		}
		mTextBikeName.text = BikeScript.GetBikeName(mBikeType);	
		mTextEngineType.text = BikeScript.GetEngineTypeStr(mBikeType);
		// Each maximum is taken over all entries in the static table, so the strongest bike fills
		// its slider.
		mSliderPower.value = GetSquaredRatio(BikeScript.GetBikePower(mBikeType), BikeScript.BikePower.Values.Max());
		mSliderSpeed.value = GetSquaredRatio(BikeScript.GetBikeSpeed(mBikeType), BikeScript.BikeSpeed.Values.Max());
		mSliderTraction.value = GetSquaredRatio(BikeScript.GetBikeTraction(mBikeType), BikeScript.BikeTraction.Values.Max());
		mSliderHandling.value = GetSquaredRatio(BikeScript.GetBikeHandling(mBikeType), BikeScript.BikeHandling.Values.Max());
		mSliderWeight.value = GetSquaredRatio(BikeScript.GetBikeWeight(mBikeType), BikeScript.BikeWeight.Values.Max());
		mSliderBrakes.value = GetSquaredRatio(BikeScript.GetBikeBrakes(mBikeType), BikeScript.BikeBrakes.Values.Max());
		
		// Picks the unlock condition by bike type. Any type not listed is unlocked, and
		// CheckLocked then applies the chosen state.
		switch(mBikeType)
		{
			case BikeScript.eBiketype._450:
				mButtonPlayLock.LockEnabled = true;
				mButtonPlayLock.LockType = DisableButtonIfNotLikedFacebook.eLockType.FacebookLike;
				break;
				
			case BikeScript.eBiketype._450_Quad:
			case BikeScript.eBiketype._SuzukiRMZ250:
			case BikeScript.eBiketype._HondaCRF450R:
				mButtonPlayLock.LockEnabled = true;
				mButtonPlayLock.LockType = DisableButtonIfNotLikedFacebook.eLockType.RateApp;
				break;
				
			case BikeScript.eBiketype._HusqvarnaTE300:
			case BikeScript.eBiketype._KTM450EXCSixDays:
				mButtonPlayLock.LockEnabled = true;
				mButtonPlayLock.LockType = DisableButtonIfNotLikedFacebook.eLockType.AppPurchased;
				break;
				
			default:
				mButtonPlayLock.LockEnabled = false;
				break;
		}
		
		mButtonPlayLock.CheckLocked();
	}

	public void NextBiketype()
	{		
		// _125 and _KTM450EXCSixDays are treated as the ends of the range. Stepping past the last
		// wraps to _125.
		if( mBike.BikeType < BikeScript.eBiketype._KTM450EXCSixDays )
		{
			mBike.BikeType++;
		}
		else
		{
			mBike.BikeType = BikeScript.eBiketype._125;
		}
		// An upward impulse of 100 makes the displayed bike hop whenever the selection changes.
		mBike.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 100f), ForceMode2D.Impulse);
		
		RefreshBikeInfo();
	}

	public void PreviousBiketype()
	{
		if( mBike.BikeType > BikeScript.eBiketype._125 )
		{
			mBike.BikeType--;
		}
		else
		{
			mBike.BikeType =  BikeScript.eBiketype._KTM450EXCSixDays;
		}
		mBike.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 100f), ForceMode2D.Impulse);
		RefreshBikeInfo();
	}
	
	public void ExitToMainMenu()
	{
		GameManager.Instance.SetGameState( GameState.MAIN_MENU );
	}

	public void Play()
	{
		// Saves the cached fields rather than reading mBike and mRider again.
		BikeScript.SaveBikeTypeToPlayerPrefs(mBikeType);
		Rider.SaveRiderTypeToPlayerPrefs(mRiderType);
		
		GameManager.Instance.SetGameState( GameState.WORLDMAP );
	}
	
	public void ShowAchievements()
	{
		GooglePlayWrapper.ShowAchievementsUI();
	}
}
