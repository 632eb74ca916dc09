/*
 * Applies the current scene lighting's shader, tint color and ambient color to this object's
 * SpriteRenderer material, at Start and whenever SceneChanged is called; nothing happens without a
 * lighting setting or a SpriteRenderer.
 */
using UnityEngine;

public class AdaptToSceneLighting : MonoBehaviour {
	// Use this for initialization
	void Start () {
		SceneChanged ();
	}
	
	public void SceneChanged () {
	
		if(object.ReferenceEquals(GameManager.Instance.CurrentSceneLighting, null)){
			return;
		}
		if(GetComponent<SpriteRenderer>() != null){
			AdaptSpriteRenderer(GetComponent<SpriteRenderer>());
		}
	}
	
	void AdaptSpriteRenderer(SpriteRenderer pSpriteRenderer){
		pSpriteRenderer.material.shader = GameManager.Instance.CurrentSceneLighting.CurrentShader;
		pSpriteRenderer.material.SetColor("_Color",GameManager.Instance.CurrentSceneLighting.TintColor);
		pSpriteRenderer.material.SetColor("_AmbientColor",GameManager.Instance.CurrentSceneLighting.AmbientColor);
	}
}
