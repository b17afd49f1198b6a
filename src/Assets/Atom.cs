/*
 * Converts the braced settings and save text to a tree of values and back. An Atom pairs a name
 * with a value: a bool, an int, a string, a list of strings, a bool, string or int dictionary, or
 * a list of child Atoms. Parse reads one value with ReadValue, which pulls tokens from ReadToken
 * and recurses into blocks; all of these share one position index passed by ref. AsString walks
 * the same shapes through WriteValue and WriteEntries, adding one tab per nesting level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

// The text of settings.cfg and the .sav files: named values in braces, one a line.
//   "Music" true   "Time" 12   "CurrentScene" "City Main"   "Inventory" [ "Tyre" ]
//   "Flags" bool{ "Met Dad" true }   "Strings" string{ "TV Channel" "SnackAd" }   "Numbers" int{ "Dream" 3 }
public class Atom
{
	public string Name;
	public object Value;

	public Atom(string name, object value)
	{
		Name = name;
		Value = value;
	}

	/// <summary>
	/// The indexer casts Value to List&lt;Atom&gt;, so it works on an Atom built here or parsed
	/// from a plain { block, and fails on any other value.
	/// </summary>
	public Atom(List<Atom> atoms)
	{
		Value = atoms;
	}

	public object this[string name]
	{
		get
		{
			foreach (var atom in (List<Atom>)Value)
				if (atom.Name == name) return atom.Value;
			return null;
		}
	}

	public string AsString()
	{
		var text = new StringBuilder();
		WriteValue(text, Value, "");
		return text.ToString();
	}

	public static Atom Parse(string text)
	{
		int at = 0;
		return new Atom(null, ReadValue(text, ref at));
	}

	static void WriteValue(StringBuilder text, object value, string indent)
	{
		// The type tests run in order. A null value falls into the string branch and is written as
		// "", so it reads back as an empty string rather than null; any type not listed throws.
		if (value is bool) text.Append((bool)value ? "true" : "false");
		else if (value is int) text.Append(((int)value).ToString(CultureInfo.InvariantCulture));
		else if (value == null || value is string) WriteString(text, (string)value);
		else if (value is List<string>)
		{
			text.Append("[");
			foreach (var item in (List<string>)value) { text.Append(" "); WriteString(text, item); }
			text.Append(" ]");
		}
		else if (value is Dictionary<string, bool>) WriteEntries(text, "bool{", (Dictionary<string, bool>)value, indent);
		else if (value is Dictionary<string, string>) WriteEntries(text, "string{", (Dictionary<string, string>)value, indent);
		else if (value is Dictionary<string, int>) WriteEntries(text, "int{", (Dictionary<string, int>)value, indent);
		else if (value is List<Atom>) WriteEntries(text, "{", ((List<Atom>)value).Select(a => new KeyValuePair<string, object>(a.Name, a.Value)), indent);
		else throw new ArgumentException("An Atom cannot hold " + (value == null ? "null" : value.GetType().Name));
	}

	static void WriteEntries<T>(StringBuilder text, string open, IEnumerable<KeyValuePair<string, T>> entries, string indent)
	{
		// Each entry goes on its own line, one tab deeper than indent, and the brace closes at
		// indent. At top level, bool{ "Met Dad" true } comes out as bool{, then a tab and "Met
		// Dad" true, then }.
		text.Append(open + "\n");
		foreach (var pair in entries)
		{
			text.Append(indent + "\t");
			WriteString(text, pair.Key);
			text.Append(" ");
			WriteValue(text, pair.Value, indent + "\t");
			text.Append("\n");
		}
		text.Append(indent + "}");
	}

	static void WriteString(StringBuilder text, string value)
	{
		text.Append('"');
		foreach (char c in value ?? string.Empty)
		{
			if (c == '"' || c == '\\') text.Append('\\').Append(c);
			else if (c == '\n') text.Append("\\n");
			else text.Append(c);
		}
		text.Append('"');
	}

	static object ReadValue(string text, ref int at)
	{
		string token = ReadToken(text, ref at);
		if (token == "true") return true;
		if (token == "false") return false;
		// This is tested before numbers, so a quoted "12" stays a string while a bare 12 becomes
		// an int.
		if (token.StartsWith("\"")) return token.Substring(1);
		if (token == "[")
		{
			var list = new List<string>();
			while ((token = ReadToken(text, ref at)) != "]") list.Add(token.Substring(1));
			return list;
		}
		if (token == "bool{") return ReadDictionary(text, ref at, new Dictionary<string, bool>());
		if (token == "string{") return ReadDictionary(text, ref at, new Dictionary<string, string>());
		if (token == "int{") return ReadDictionary(text, ref at, new Dictionary<string, int>());
		if (token == "{")
		{
			var atoms = new List<Atom>();
			while ((token = ReadToken(text, ref at)) != "}") atoms.Add(new Atom(token.Substring(1), ReadValue(text, ref at)));
			return atoms;
		}
		int number;
		if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return number;
		throw new FormatException("Unexpected '" + token + "' at " + at);
	}

	static Dictionary<string, T> ReadDictionary<T>(string text, ref int at, Dictionary<string, T> values)
	{
		string token;
		while ((token = ReadToken(text, ref at)) != "}") values[token.Substring(1)] = (T)ReadValue(text, ref at);
		return values;
	}

	// A quoted string comes back as '"' and its unescaped text; anything else as it stands.
	static string ReadToken(string text, ref int at)
	{
		while (at < text.Length && char.IsWhiteSpace(text[at])) at++;
		if (at >= text.Length) throw new FormatException("Unexpected end of text");
		var token = new StringBuilder();
		if (text[at] == '"')
		{
			token.Append('"');
			for (at++; at < text.Length && text[at] != '"'; at++)
			{
				// An escape gives the character after the backslash unchanged, except n, which
				// gives a newline; this undoes WriteString. A backslash at the very end of the
				// text ends in the Unterminated string error.
				if (text[at] == '\\' && at + 1 < text.Length)
				{
					at++;
					token.Append(text[at] == 'n' ? '\n' : text[at]);
				}
				else token.Append(text[at]);
			}
			if (at >= text.Length) throw new FormatException("Unterminated string");
			at++;
			return token.ToString();
		}
		// A bare token ends at whitespace or right after a brace or bracket, so bool{"a" splits in
		// two. A closing brace glued to a word stays in that word, though: 12} is one token and
		// fails to parse, so } and ] must follow whitespace, as the writer's output does.
		while (at < text.Length && !char.IsWhiteSpace(text[at]))
		{
			token.Append(text[at++]);
			if (token[token.Length - 1] == '{' || token[token.Length - 1] == '[' || token[token.Length - 1] == ']' || token[token.Length - 1] == '}') break;
		}
		return token.ToString();
	}
}
