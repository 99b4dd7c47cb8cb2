using UnityEngine;

// Holds what a mission popup says, filled in from the localization file by "XMLParserScript"
public class HagridSaysJS : MonoBehaviour {
	
	public string whatHeSays;
}
