/*
 * Draws a scrolling background whose texture offset follows the rider's velocity. Each frame, when
 * GameManager has a rider, the sprite is rescaled to fill the camera's viewport height and the
 * matching screen width. The offset then moves by velocity times SpeedX or SpeedY, and the
 * vertical offset is clamped. The texture scale is finally set from mZoom and the ratio of view
 * aspect to texture aspect.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour {
	public float SpeedX = 0.01f;
	public float SpeedY = 0.01f;
	
	/// <summary>
	/// Texture scale is 1/mZoom, so a value of 2 shows half the texture on each axis.
	/// </summary>
	public float mZoom = 1f;
	
	int mTextureWidth;
	int mTextureHeight;
	float mTextureAspect;
	
		
	public Vector2 TextureOffset = Vector2.zero;
	
	// Use this for initialization
	void Start () {
		
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		
		mTextureWidth = renderer.material.mainTexture.width;
		mTextureHeight = renderer.material.mainTexture.height;
		
		mTextureAspect = (float)mTextureWidth / mTextureHeight;
		
		renderer.material.mainTextureOffset = TextureOffset;
	}
	
	// Update is called once per frame
	void Update () {
	
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
		
		float zoom = 1f / mZoom;
		
		float srcCameraHeight = 5;
		float srcCameraWidth = (srcCameraHeight / Screen.height) * Screen.width + 0.1f;
		
		if(!object.ReferenceEquals(GameManager.Instance,null) && !object.ReferenceEquals(GameManager.Instance.Rider,null)){
			
			GameObject lTarget = GameManager.Instance.Rider.gameObject;
			
			if(!object.ReferenceEquals(lTarget,null)){
				
				float bg_w = renderer.sprite.bounds.size.x;
				float bg_h = renderer.sprite.bounds.size.y;
				
				//we need to see the whole bg horizontally
				srcCameraHeight = GameManager.Instance.MainCamera.CameraViewportHeight + 0.1f;
                srcCameraWidth = (srcCameraHeight / Screen.height) * Screen.width + 0.1f;
				
				Vector3 lsc = transform.localScale;
				
				lsc.x = srcCameraWidth/ bg_w;
				lsc.y = srcCameraHeight/bg_h;
				transform.localScale = lsc;
				
				
				
				Vector2 offset = renderer.material.mainTextureOffset;
				
				offset.x += lTarget.GetComponent<Rigidbody2D>().velocity.x * Time.deltaTime * SpeedX;
				offset.y += lTarget.GetComponent<Rigidbody2D>().velocity.y * Time.deltaTime * SpeedY;
				
				// With mZoom 2, zoom is 0.5 and offset.y stays in [0, 0.5]; with mZoom at or below
				// 1 it stays at 0.
				float yMax = Mathf.Max(0, 1-zoom);
				offset.y = Mathf.Min(yMax, Mathf.Max(0, offset.y));
				
				renderer.material.mainTextureOffset = offset;
	
			}
			
			
		}
		
		
		float texAspect = srcCameraWidth/srcCameraHeight;
		
		renderer.material.mainTextureScale = new Vector2((zoom)*(texAspect/mTextureAspect), zoom);
	}
}
