using UnityEngine;

// Names of the quality levels, 0 poor to 5 ultra, filled in from the localization file by "XMLParserScript"
// Shows the name of the current level on this object's SpriteText
public class GameQualitySettings : MonoBehaviour {
	
	public string poor;
	public string low;
	public string simple;
	public string good;
	public string beautiful;
	public string ultra;
	
	// Called once the names are read from the file
	public void reApplyFromXML(){
		string[] names = {poor, low, simple, good, beautiful, ultra};
		(GetComponent(typeof(SpriteText)) as SpriteText).Text = names[QualitySettings.GetQualityLevel()];
	}
}
