/*
 * Checks Atom's text form. A tree of booleans, ints, strings, string lists and string-keyed
 * dictionaries, empty ones included, must come back from Atom.Parse(AsString()) equal and with the
 * same types. Malformed text must throw FormatException.
 */
using System.Collections.Generic;
using Xunit;

public class AtomTests
{
	[Fact]
	public void RoundTripsEveryValueStorageWrites()
	{
		var atom = new Atom(new List<Atom> {
			new Atom("Music", true),
			new Atom("Sound", false),
			new Atom("Time", -12),
			new Atom("CurrentScene", "Say \"hi\" \\ there\nnow"),
			new Atom("Inventory", new List<string> { "Tyre", "Live Fish" }),
			new Atom("Empty List", new List<string>()),
			new Atom("Flags", new Dictionary<string, bool> { { "Met Dad", true }, { "Dad Gone", false } }),
			new Atom("Strings", new Dictionary<string, string> { { "TV Channel", "SnackAd" }, { "Empty", "" } }),
			new Atom("Numbers", new Dictionary<string, int> { { "Dream", 3 } }),
			new Atom("No Flags", new Dictionary<string, bool>()),
			new Atom("No Strings", new Dictionary<string, string>()),
			new Atom("No Numbers", new Dictionary<string, int>()),
		});

		var back = Atom.Parse(atom.AsString());

		Assert.True((bool)back["Music"]);
		Assert.False((bool)back["Sound"]);
		Assert.Equal(-12, (int)back["Time"]);
		// The value holds a quote, a backslash and a newline, so AsString must escape each one and
		// Parse must undo it for the strings to compare equal.
		Assert.Equal("Say \"hi\" \\ there\nnow", (string)back["CurrentScene"]);
		Assert.Equal(new List<string> { "Tyre", "Live Fish" }, (List<string>)back["Inventory"]);
		// This cast and the ones below fail unless empty collections come back with the type they
		// went in with.
		Assert.Empty((List<string>)back["Empty List"]);
		Assert.Equal(new Dictionary<string, bool> { { "Met Dad", true }, { "Dad Gone", false } }, (Dictionary<string, bool>)back["Flags"]);
		Assert.Equal(new Dictionary<string, string> { { "TV Channel", "SnackAd" }, { "Empty", "" } }, (Dictionary<string, string>)back["Strings"]);
		Assert.Equal(new Dictionary<string, int> { { "Dream", 3 } }, (Dictionary<string, int>)back["Numbers"]);
		Assert.Empty((Dictionary<string, bool>)back["No Flags"]);
		Assert.Empty((Dictionary<string, string>)back["No Strings"]);
		Assert.Empty((Dictionary<string, int>)back["No Numbers"]);
	}

	[Fact]
	public void RefusesTextThatIsNotAnAtom()
	{
		// The first text has a bare word where a value belongs; the second lacks its closing
		// brace.
		Assert.Throws<System.FormatException>(() => Atom.Parse("{ \"Music\" maybe }"));
		Assert.Throws<System.FormatException>(() => Atom.Parse("{ \"Music\" true"));
	}
}
