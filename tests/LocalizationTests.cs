/*
 * Checks that XMLParserScript fills each mode's labels and scripts from the localization file,
 * against that file's own text read with LINQ to XML, and that TinyXmlReader walks tags as the
 * parser needs. The tests depend on which tags the file holds, not on their wording.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class LocalizationTests {
	/// <summary>
	/// Loaded once for the class from the program's folder, so the XML folder must sit beside the
	/// build output.
	/// </summary>
	static XDocument file = XDocument.Load(Path.Combine(Application.dataPath, "XML", "localization_XML.xml"));

	static string Text(string tag){
		// Single throws unless the tag appears exactly once in the file.
		return file.Descendants(tag).Single().Value;
	}

	static string Label(XMLParserScript parser, string field){
		return ((SpriteText)typeof(XMLParserScript).GetField(field).GetValue(parser)).Text;
	}

	[Fact]
	public void InsideGameSceneIsFilledFromTheFile(){
		// Level 4 selects the fifth name, the one filled from q_beautiful.
		QualitySettings.SetQualityLevel(4);
		LocalizationScene scene = new LocalizationScene(false, false, false);
		Engine.Step();
		XMLParserScript parser = scene.parser;
		Assert.Equal(Text("missionBody"), parser.missionBody.Text);
		Assert.Equal(Text("menu_resume"), parser.menu_resume.Text);
		Assert.Equal(Text("winText"), parser.winText.Text);
		Assert.Equal(Text("pop3"), parser._hagrid1.whatHeSays);
		Assert.Equal(Text("pop5"), parser._hagrid3.whatHeSays);
		Assert.Equal(Text("q_beautiful"), scene.Label(parser._QualitySettings));
	}

	[Fact]
	public void LoadingSceneShowsOneTip(){
		LocalizationScene scene = new LocalizationScene(false, false, true);
		Engine.Run(0.04f);
		XMLParserScript parser = scene.parser;
		Assert.Equal(Text("loading"), parser.loading.Text);
		// The first child element of loadingTips is left out, so the tip shown must match one of
		// the later ones.
		Assert.Contains(scene.Label(parser._randomTipJS), file.Descendants("loadingTips").Elements().Skip(1).Select(e => e.Value));
		// The fields count from text0 and the tags from t1, so text6 holds t7.
		Assert.Equal(Text("t7"), parser._randomTipJS.text6);
		Assert.True(parser.randomTip.active);
		Assert.True(parser.mainCam.active);
	}

	[Theory]
	[InlineData(true, false, false, "streaming start missionHead", "menu_resume incoming_msg winText loading")]
	[InlineData(false, true, false, "missionHead gameMenu incoming_msg", "streaming winText loading")]
	[InlineData(false, false, true, "loading", "missionHead streaming menu_resume incoming_msg winText")]
	public void EachModeReadsItsOwnSections(bool menu, bool outside, bool tips, string filled, string empty){
		LocalizationScene scene = new LocalizationScene(menu, outside, tips);
		Engine.Step();
		foreach (string field in filled.Split()) Assert.Equal(Text(field), Label(scene.parser, field));
		foreach (string field in empty.Split()) Assert.Null(Label(scene.parser, field));
		Assert.Equal(outside ? Text("pop1") : null, scene.parser._hagridIntro.whatHeSays);
		Assert.Equal(outside ? Text("pop2") : null, scene.parser._hagridReady.whatHeSays);
		Assert.Null(scene.parser._hagrid2.whatHeSays);
		Assert.Equal(tips, scene.Label(scene.parser._QualitySettings) == null);
	}

	[Fact]
	public void ReaderSkipsAttributesAndKeepsContentOnClosingTags(){
		// Read gives a with content "hi", then b with "there"; the closing b keeps "there", and
		// the closing a makes Read("a") false.
		TinyXmlReader reader = new TinyXmlReader("<a lang=\"en\"> hi <b>there</b></a>");
		Assert.True(reader.Read());
		Assert.Equal("a", reader.tagName);
		Assert.Equal("hi", reader.content);
		Assert.True(reader.Read("a"));
		Assert.True(reader.Read("a"));
		Assert.Equal("b", reader.tagName);
		Assert.False(reader.isOpeningTag);
		Assert.Equal("there", reader.content);
		Assert.False(reader.Read("a"));
		Assert.False(reader.Read());
	}
}
