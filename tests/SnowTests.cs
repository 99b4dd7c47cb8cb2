/*
 * Gives each test a fresh SnowScene, whose constructor resets the loop and varAcum, then runs the
 * loop and checks the surface alpha, the static snow switches, mesh heights, plow particles,
 * footprints and footstep sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The loop and the scripts' statics are shared, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SnowTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this initialiser makes a new scene each time.
	/// </summary>
	SnowScene scene = new SnowScene();

	float Alpha { get { return scene.surface.renderer.material.color.a; } }

	[Fact]
	public void SnowSettlesWhileFalling(){
		Engine.Run(1);
		Assert.Equal(0.55f, Alpha, 3);
		Assert.Equal(Alpha, SnowGlobalControl.varAcum);
		Assert.True(SnowGlobalControl.extSnowFall);
		Assert.Equal(100, SnowGlobalControl.extTransitionSpeed);
		Assert.True(scene.emitter.particleEmitter.emit);
	}

	[Theory]
	[InlineData(true, -1, 0.45f)]
	[InlineData(false, 0, 0.5f)]
	public void MeltLowersAndHoldKeeps(bool melt, int snowDir, float alpha){
		scene.control.snowFall = false;
		scene.control.melt = melt;
		Engine.Run(1);
		Assert.Equal(snowDir, SnowGlobalControl.snowDir);
		Assert.Equal(alpha, Alpha, 3);
		Assert.False(scene.emitter.particleEmitter.emit);
	}

	[Fact]
	public void SnowfallStopsAtOffLevel(){
		// Alpha rises from 0.5, so snowfall stops once it reaches 0.52 and it ends just above
		// that.
		scene.control.offLevel = 0.52f;
		Engine.Run(1);
		Assert.False(scene.control.snowFall);
		Assert.Equal(0, SnowGlobalControl.snowDir);
		Assert.InRange(Alpha, 0.52f, 0.522f);
		Assert.False(scene.emitter.particleEmitter.emit);
	}

	[Fact]
	public void AlphaIsWrittenOnlyBetweenTenthAndOne(){
		scene.surface.renderer.material.color = new Color(1, 1, 1, 0.105f);
		scene.control.snowFall = false;
		scene.control.melt = true;
		Engine.Run(1);
		Assert.InRange(Alpha, 0.1f, 0.102f);
	}

	[Fact]
	public void SurfaceRisesAndIsPlowed(){
		// Standing on the centre puts the plow over vertex 12.
		scene.character.transform.position = new Vector3(0, 0.1f, 0);
		Engine.Run(1);
		float[] heights = scene.Heights();
		// Acum passes 0.52 after 20 of the 50 steps; only the centre vertex is within plowDistance
		Assert.Equal(0.03f, heights[0], 3);
		Assert.True(heights[12] < heights[0] - 0.01f);
		// One particle for each of the 30 steps left after the first 20.
		Assert.Equal(30, SnowScene.Count("plowParticles"));
	}

	[Theory]
	[InlineData(0.3f, 0f)]
	[InlineData(0.9f, -0.01f)]
	public void NoRiseBelowThresholdOrAboveMaximum(float alpha, float plowed){
		// Alpha 0.3 gives neither a rise nor plowing; alpha 0.9 gives no rise but plows the centre
		// and makes particles.
		scene.surface.renderer.material.color = new Color(1, 1, 1, alpha);
		scene.character.transform.position = new Vector3(0, 0.1f, 0);
		Engine.Run(1);
		float[] heights = scene.Heights();
		Assert.Equal(0, heights[0]);
		Assert.True(heights[12] <= plowed);
		Assert.Equal(plowed < 0, SnowScene.Count("plowParticles") > 0);
	}

	[Fact]
	public void FootprintsAlternateAndDecay(){
		Engine.Run(0.2f);
		Assert.Equal(0, SnowScene.Count("footprintR"));
		Engine.Run(0.2f);
		// With footDelay 0.3, the first right footprint appears between 0.2 and 0.4 s.
		GameObject right = Engine.scene.Single(o => o.name == "footprintR(Clone)");
		// The footprint sits at the 0.01 offset above the ground and turned to the character's 90
		// degree yaw.
		Assert.Equal(0.01f, right.transform.position.y, 4);
		Assert.Equal(-2, right.transform.position.x, 4);
		Assert.Equal(90, right.transform.eulerAngles.y, 3);
		Engine.Run(0.4f);
		Assert.Equal(1, SnowScene.Count("footprintR"));
		Assert.Equal(1, SnowScene.Count("footprintL"));
		AudioSource audio = scene.character.GetComponent<AudioSource>();
		Assert.Equal(2, audio.timesPlayed);
		Assert.Equal(0.3f, audio.volume);
		Assert.Contains(audio.clip, scene.footprints.footSounds);
		// Once stopped, no new footprints are made; with decayRate 1 the right one is gone by 1.4
		// s and the left one by 1.8 s.
		scene.character.GetComponent<CharacterController>().velocity = new Vector3();
		Engine.Run(0.6f);
		Assert.Equal(0, SnowScene.Count("footprintR"));
		Assert.Equal(1, SnowScene.Count("footprintL"));
		Engine.Run(0.4f);
		Assert.Equal(0, SnowScene.Count("footprintL"));
	}

	[Theory]
	[InlineData(0.4f, 0.5f, "Ground", 0.5f)]
	[InlineData(1f, 0.5f, "Ground", 0.5f)]
	[InlineData(1.5f, 0.475f, "Ground", 0.5f)]
	[InlineData(1.5f, 0.5f, "Untagged", 0.5f)]
	[InlineData(1.5f, 0.5f, "Ground", 0.05f)]
	public void NoFootprintsOffTheirConditions(float speed, float alpha, string tag, float groundDistance){
		// Snowfall is off, so the alpha set here does not rise during the run.
		scene.control.snowFall = false;
		scene.surface.renderer.material.color = new Color(1, 1, 1, alpha);
		scene.character.GetComponent<CharacterController>().velocity = new Vector3(speed, 0, 0);
		scene.ground.tag = tag;
		scene.footprints.groundDistance = groundDistance;
		Engine.Run(1);
		Assert.Equal(0, SnowScene.Count("footprintR"));
		Assert.Equal(0, scene.character.GetComponent<AudioSource>().timesPlayed);
	}
}
