/*
 * Scrolls the sprite's main texture every frame, adding AnimationSpeed times elapsed seconds to
 * the texture offset.
 */
using UnityEngine;

public class AnimateUV : MonoBehaviour {
		private SpriteRenderer mRender;
		private Vector2 mTexureOffset;
		
		public Vector2 AnimationSpeed;
    	
		void Start ()
		{
			mRender = this.GetComponent<SpriteRenderer>();
		}

    	void Update()
		{
			mTexureOffset += Time.deltaTime * AnimationSpeed;
			mRender.material.SetTextureOffset ("_MainTex", mTexureOffset);
		}
}
