// Stand-in for the sprite package's SpriteText and SimpleSprite: nothing is rendered, they keep
// what they are given.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string Text;
}

public class SimpleSprite : MonoBehaviour {
	public Color color;

	public void SetColor(Color color){
		this.color = color;
	}
}
