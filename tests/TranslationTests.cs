/*
 * Checks that every literal key passed to Translation.GetText in the source files has an entry in
 * the English strings file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TranslationTests
{
	[Fact]
	public void TheStringsFileHoldsEveryKeyTheCodeAsksFor()
	{
		// Four levels up from the test output folder is taken as the project root.
		string root = new DirectoryInfo(AppContext.BaseDirectory).Parent.Parent.Parent.Parent.FullName;
		string[] keys = File.ReadAllLines(Path.Combine(root, "Resources", "Translations", "english.txt"))
			.Where(line => !line.StartsWith("#") && line.Contains('='))
			.Select(line => line.Substring(0, line.IndexOf('='))).ToArray();
		// Only files directly in src are searched, and only calls with a literal string argument
		// are matched.
		string[] asked = Directory.GetFiles(Path.Combine(root, "src"), "*.cs")
			.SelectMany(file => Regex.Matches(File.ReadAllText(file), "Translation\\.GetText\\s*\\(\\s*\"([^\"]+)\"\\s*\\)").Select(m => m.Groups[1].Value))
			.Distinct().ToArray();

		// Without this check, a regex that matched nothing would make the next assertion pass
		// trivially.
		Assert.NotEmpty(asked);
		Assert.Empty(asked.Except(keys));
	}
}
