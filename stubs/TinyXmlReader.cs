// Small working replacement for the TinyXmlReader script, written from XMLParserScript's calls:
// walks the tags of an XML text one at a time.
public class TinyXmlReader {
	string xml;
	int pos;

	public string tagName;
	public bool isOpeningTag;
	// Trimmed text after an opening tag up to the next tag; a closing tag leaves it as it was
	public string content;

	public TinyXmlReader(string xml){
		this.xml = xml;
	}

	// Moves to the next tag, opening or closing; false at the end
	public bool Read(){
		int start = xml.IndexOf('<', pos);
		int end = start < 0 ? -1 : xml.IndexOf('>', start);
		if (end < 0) return false;
		pos = end + 1;
		string tag = xml.Substring(start + 1, end - start - 1).Trim();
		isOpeningTag = !tag.StartsWith("/");
		// No slash and no attributes
		tagName = tag.TrimStart('/').Split()[0];
		if (isOpeningTag){
			int next = xml.IndexOf('<', pos);
			content = (next < 0 ? xml.Substring(pos) : xml.Substring(pos, next - pos)).Trim();
		}
		return true;
	}

	// Read(), but false at the closing tag of the given tag
	public bool Read(string tag){
		return Read() && !(tagName == tag && !isOpeningTag);
	}
}
