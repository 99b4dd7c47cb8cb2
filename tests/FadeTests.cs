/*
 * Runs blackFadeIntro's FadeOut and FadeIn through the loop and checks the sprite alpha: the
 * fade-out ends at exactly 1 just after 2 s, and the fade-in ends at exactly 0 just after 3 s.
 */
using UnityEngine;
using Xunit;

public class FadeTests {
	[Fact]
	public void FadeOutThenIn(){
		Engine.Reset();
		GameObject black = new GameObject("Black");
		blackFadeIntro fade = black.AddComponent<blackFadeIntro>();
		SimpleSprite sprite = fade.curSprite = black.AddComponent<SimpleSprite>();
		fade.FadeOut();
		Engine.Run(1);
		// easeOutQuad is past half-way at half the time
		Assert.Equal(0.75f, sprite.color.a, 3);
		Engine.Run(0.9f);
		Assert.True(sprite.color.a < 1);
		Engine.Run(0.12f);
		Assert.Equal(1, sprite.color.a);
		fade.FadeIn();
		Engine.Run(2.9f);
		Assert.True(sprite.color.a > 0);
		Engine.Run(0.12f);
		Assert.Equal(0, sprite.color.a);
		Assert.Equal(0, sprite.color.r);
	}
}
