/*
 * Grows the logo by 0.05 scale units per second until its x scale reaches 3. It moves on to the
 * main menu after three seconds once the user is authenticated, or after six seconds regardless.
 */
using UnityEngine;

public class MainCameraIntro : MainCameraScriptBase
{
	public GameObject Logo;

	public float mIntroTime;

	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override void OnStart()
	{
		base.OnStart();
		GooglePlayWrapper.Initialize(true);
	}

	private void Update()
	{
		float scaleStep = Time.deltaTime * 0.05f;
		if (Logo.transform.localScale.x < 3f)
		{
			Logo.transform.localScale += new Vector3(scaleStep, scaleStep, scaleStep);
		}
		mIntroTime += Time.deltaTime;
		if ((mIntroTime > 3f && GooglePlayWrapper.UserAuthenticated) || mIntroTime > 6f)
		{
			GM.SetGameState(GameState.MAIN_MENU);
		}
	}
}
