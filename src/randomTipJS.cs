using UnityEngine;

// Shows one of seven loading tips, picked at random, on this object's SpriteText
// The tips are filled in from the localization file by "XMLParserScript", which then turns this object on
public class randomTipJS : MonoBehaviour {
	
	public string text0;
	public string text1;
	public string text2;
	public string text3;
	public string text4;
	public string text5;
	public string text6;
	
	public void Start(){
		string[] tips = {text0, text1, text2, text3, text4, text5, text6};
		(GetComponent(typeof(SpriteText)) as SpriteText).Text = tips[Random.Range(0, tips.Length)];
	}
}
