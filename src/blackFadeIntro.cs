/*
 * Fades a black sprite by tweening its alpha with iTween, which passes each intermediate value to
 * UpdateDisplay.
 */
using UnityEngine;

public class blackFadeIntro : MonoBehaviour {
	public SimpleSprite curSprite;
	public GameObject MainMusic;
	// Initialization
	public void Start () {
	}
	
	public void FadeOut(){
		print("Fade Camera Out");
		iTween.ValueTo(gameObject, iTween.Hash("from", (float)0, "to", (float)1, "time", 2, "onUpdate", "UpdateDisplay", "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public void FadeIn(){
		iTween.ValueTo(gameObject, iTween.Hash("from", (float)1, "to", (float)0, "time", 3, "onUpdate", "UpdateDisplay", "easetype", iTween.EaseType.easeOutQuad));
		print("Fade Camera In");
	}
	
	/// <summary>
	/// Called by name through onUpdate; for example, FadeOut sends alpha from 0 up to 1 over 2
	/// seconds.
	/// </summary>
	void UpdateDisplay (float newAlpha)
   {
      curSprite.SetColor(new Vector4(0,0,0,newAlpha));
   }
}
