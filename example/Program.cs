// Does the engine's part: builds a small scene for the snow, the localization and the fade, steps
// it with the stand-in's loop and prints what happened.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	public static void Main(){
		SnowScene snow = new SnowScene();
		// The CharacterController only holds a velocity, so Walker is what moves the character:
		// 1.5 units a second along x, which is 0.03 per 0.02 s step.
		snow.character.AddComponent<Walker>();
		Console.WriteLine("Snowfall");
		// Each Run(1) is 50 steps of 0.02 s, so the four reports come at t 1.0, 2.0, 3.0 and 4.0.
		for (int i = 0; i < 4; i++){
			Engine.Run(1);
			snow.Report();
		}
		// Both switches change before the next steps, so the melt reports follow on from the
		// snowfall ones at t 5.0 and 6.0.
		snow.control.snowFall = false;
		snow.control.melt = true;
		Console.WriteLine("Melt");
		for (int i = 0; i < 2; i++){
			Engine.Run(1);
			snow.Report();
		}

		// The level is static and stays at 3 for all four scenes, so GameQualitySettings shows
		// names[3], the "good" entry.
		QualitySettings.SetQualityLevel(3);
		Localize("Title scene", true, false, false);
		Localize("Outside game scene", false, true, false);
		Localize("Inside game scene", false, false, false);
		Localize("Loading scene", false, false, true);

		Console.WriteLine("Fade");
		Engine.Reset();
		GameObject black = new GameObject("Black");
		blackFadeIntro fade = black.AddComponent<blackFadeIntro>();
		// The alpha printed below is read from this sprite.
		fade.curSprite = black.AddComponent<SimpleSprite>();
		fade.FadeOut();
		for (int i = 0; i < 5; i++){
			Console.WriteLine("  t {0:F1} s: alpha {1:F3}", Time.time, fade.curSprite.color.a);
			Engine.Run(0.5f);
		}
		// Time carries on from 2.5 s, so the seven prints run from t 2.5 to 5.5 and span 3 s of
		// the fade-in.
		fade.FadeIn();
		for (int i = 0; i < 7; i++){
			Console.WriteLine("  t {0:F1} s: alpha {1:F3}", Time.time, fade.curSprite.color.a);
			Engine.Run(0.5f);
		}
	}

	static void Localize(string title, bool menu, bool outside, bool tips){
		LocalizationScene scene = new LocalizationScene(menu, outside, tips);
		// Two steps, not one: the tip object is turned on during the first step, and each step
		// collects its components from the objects active when it begins, so randomTipJS.Start,
		// which picks the tip, runs only in the second.
		Engine.Run(0.04f);
		XMLParserScript parser = scene.parser;
		Console.WriteLine(title);
		// Public SpriteText fields found by reflection; a label left null was not read in this
		// mode and is not printed.
		foreach (FieldInfo f in typeof(XMLParserScript).GetFields().Where(f => f.FieldType == typeof(SpriteText))){
			string text = ((SpriteText)f.GetValue(parser)).Text;
			if (text != null) Console.WriteLine("  {0}: {1}", f.Name, text);
		}
		foreach (FieldInfo f in typeof(XMLParserScript).GetFields().Where(f => f.FieldType == typeof(HagridSaysJS))){
			string says = ((HagridSaysJS)f.GetValue(parser)).whatHeSays;
			if (says != null) Console.WriteLine("  {0} says: {1}", f.Name, says);
		}
		if (tips){
			Console.WriteLine("  tip shown: {0}", scene.Label(parser._randomTipJS));
			// Both objects start off in LocalizationScene, so True here shows that the parser
			// turned them on.
			Console.WriteLine("  tip object on: {0}, main camera on: {1}", parser.randomTip.active, parser.mainCam.active);
		}
		else Console.WriteLine("  quality label: {0}", scene.Label(parser._QualitySettings));
	}
}

// Walks the character along its controller's velocity, as moving it in a game would
public class Walker : MonoBehaviour {
	void FixedUpdate(){
		transform.position += (GetComponent(typeof(CharacterController)) as CharacterController).velocity * Time.deltaTime;
	}
}

// A snow control, a snow surface with a 5 x 5 grid mesh, a snow emitter, the ground and a character
// whose feet carry the plow
public class SnowScene {
	public SnowGlobalControl control;
	public GameObject surface;
	public SnowDeform deform;
	public GameObject emitter;
	public GameObject ground;
	public GameObject character;
	public SnowFootprints footprints;

	public SnowScene(){
		// Reset empties the scene and sets Time.time to 0, so a new SnowScene never sees objects
		// or time from an earlier one.
		Engine.Reset();
		// A new run has no snow counted yet
		SnowGlobalControl.varAcum = 0;
		control = new GameObject("SnowControl").AddComponent<SnowGlobalControl>();
		control.snowFall = true;
		control.transitionSpeed = 100;
		surface = new GameObject("SnowSurface");
		surface.tag = "SnowSurfaces";
		// Surface alpha starts at 0.5; the tests see it reach 0.55 after 1 s of snowfall.
		surface.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
		Vector3[] grid = new Vector3[25];
		// i % 5 - 2 and i / 5 - 2 give x and z from -2 to 2, all at height 0: index 0 is the
		// corner (-2, 0, -2) and index 12 is the centre (0, 0, 0).
		for (int i = 0; i < 25; i++) grid[i] = new Vector3(i % 5 - 2, 0, i / 5 - 2);
		surface.AddComponent<MeshFilter>().mesh = new Mesh { vertices = grid };
		deform = surface.AddComponent<SnowDeform>();
		deform.riseScale = 1;
		deform.maximumHeight = 0.8f;
		deform.plowDistance = 0.5f;
		deform.plowPower = 5;
		deform.plowParticles = Prefab("plowParticles");
		emitter = new GameObject("Snow");
		emitter.tag = "SnowParticles";
		emitter.AddComponent<ParticleEmitter>();
		ground = new GameObject("Ground");
		ground.tag = "Ground";
		ground.AddComponent<Collider>();
		character = new GameObject("Character");
		// The Ground collider is a plane through the origin facing up, so the character's feet
		// start 0.1 above it, inside the 0.5 groundDistance.
		character.transform.position = new Vector3(-2, 0.1f, 0);
		// A 90 degree yaw about y points the character along +x, the way the velocity moves it.
		character.transform.Rotate(0, 90, 0, Space.World);
		character.AddComponent<CharacterController>().velocity = new Vector3(1.5f, 0, 0);
		character.AddComponent<AudioSource>();
		footprints = character.AddComponent<SnowFootprints>();
		footprints.footprintR = Prefab("footprintR");
		footprints.footprintL = Prefab("footprintL");
		footprints.footDelay = 0.3f;
		footprints.decayRate = 1;
		footprints.minSpeed = 0.5f;
		footprints.groundDistance = 0.5f;
		footprints.offset = new Vector3(0, 0.01f, 0);
		footprints.footSounds = new[] { new AudioClip { name = "crunch1" }, new AudioClip { name = "crunch2" } };
		deform.plow = character.transform;
	}

	// Kept out of the scene, as an asset is
	public static GameObject Prefab(string name){
		GameObject prefab = new GameObject(name);
		Engine.scene.Remove(prefab);
		return prefab;
	}

	/// <summary>
	/// Instantiate names each copy after the original plus "(Clone)"; destroyed copies leave the
	/// scene at the end of their step, so only live ones are counted.
	/// </summary>
	public static int Count(string prefab){
		return Engine.scene.Count(o => o.name == prefab + "(Clone)");
	}

	public float[] Heights(){
		return surface.GetComponent<MeshFilter>().mesh.vertices.Select(v => v.y).ToArray();
	}

	/// <summary>
	/// The clip test uses Object's bool conversion, so a null or destroyed clip prints "none".
	/// </summary>
	public void Report(){
		AudioSource audio = character.GetComponent<AudioSource>();
		float[] heights = Heights();
		Console.WriteLine("  t {0:F1} s: varAcum {1:F3}, alpha {2:F3}, emitting {3}, vertices {4:F3} to {5:F3}, plow particles {6}, footprints R {7} L {8}, sounds {9} (last {10})",
			Time.time, SnowGlobalControl.varAcum, surface.renderer.material.color.a, emitter.particleEmitter.emit,
			heights.Min(), heights.Max(), Count("plowParticles"), Count("footprintR"), Count("footprintL"), audio.timesPlayed, audio.clip ? audio.clip.name : "none");
	}
}

// A camera with XMLParserScript; each label field gets an object with a SpriteText, each script field
// an object with that script and a SpriteText; the tip object and the main camera start off
public class LocalizationScene {
	public XMLParserScript parser;

	public LocalizationScene(bool menu, bool outside, bool tips){
		Engine.Reset();
		parser = new GameObject("Camera").AddComponent<XMLParserScript>();
		// The modes are set before any Step, because the parser's Start only runs at the next
		// Engine.Step.
		parser.MenuMode = menu;
		parser.OutsideMode = outside;
		parser.TipsMode = tips;
		foreach (FieldInfo f in typeof(XMLParserScript).GetFields()){
			if (f.FieldType == typeof(GameObject)){
				// The randomTip object is the one that carries _randomTipJS, so turning it on lets
				// that script start.
				GameObject off = f.Name == "randomTip" ? parser._randomTipJS.gameObject : new GameObject(f.Name);
				// Off objects are left out of Start, FixedUpdate and Update, and show whether the
				// parser turned them on.
				off.active = false;
				f.SetValue(parser, off);
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType)){
				GameObject label = new GameObject(f.Name);
				// The SpriteText goes first on every component field's object, so randomTipJS and
				// GameQualitySettings, which write to their own object's SpriteText, and Label
				// below all find it.
				Component text = label.AddComponent<SpriteText>();
				// A SpriteText field gets the text itself; any other component field gets a new
				// component of its own type on the same object.
				f.SetValue(parser, f.FieldType == typeof(SpriteText) ? text : label.AddComponent(f.FieldType));
			}
		}
	}

	public string Label(Component script){
		return script.gameObject.GetComponent<SpriteText>().Text;
	}
}
