// The items of a line of the language file: tab-separated, item 1 is the key.
public static class Module {
	public static string GetItemPos(string text, int pos) {
		return GetItemPos(text, pos, false);
	}

	// Item pos (1-based, below 1 the first); null when there is none or it is blank.
	public static string GetItemPos(string text, int pos, bool whiteSpace) {
		string[] items = text.Split('\t');
		if (pos < 1) pos = 1;
		if (pos > items.Length || items[pos-1].Trim().Length == 0) return null;
		return whiteSpace ? items[pos-1] : items[pos-1].Trim();
	}

	// What follows item pos; null when nothing does.
	public static string CutText(string text, int pos) {
		int idx = -1;
		for (int i = 0; i < pos; i++) {
			idx = text.IndexOf('\t', idx + 1);
			if (idx < 0) return null;
		}
		return idx + 1 < text.Length ? text.Substring(idx + 1) : null;
	}

	// The position of item among text's items, 0 when absent.
	public static int CheckItem(string item, string text) {
		if (text == null) return 0;
		string[] items = text.Split('\t');
		for (int i = 0; i < items.Length; i++)
			if (items[i].Trim() == item) return i + 1;
		return 0;
	}
}
