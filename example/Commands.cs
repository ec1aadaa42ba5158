// The typed commands of the start program: each runs frames or clicks a button, then answers with the
// screen as the engine stand-in reads it. A line it cannot read changes nothing.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		if (command == "click" && words.Length > 1)
		{
			string caption = line.Trim().Substring(5).Trim();
			if (!Engine.Click(caption))
				return "no button \"" + caption + "\" on screen" + Environment.NewLine;
		}
		else if (command == "wait" && words.Length == 2 && Number(words[1]) >= 0)
			Engine.Run(Number(words[1]));
		else if (command == "key" && (words.Length == 2 || words.Length == 3 && Number(words[2]) >= 0))
			Engine.Run(words.Length == 3 ? Number(words[2]) : 0, words[1]);
		else if (command == "mouse" && (words.Length == 3 || words.Length == 4 && Number(words[3]) >= 0) && !float.IsNaN(Number(words[1]) + Number(words[2])))
			Engine.Run(words.Length == 4 ? Number(words[3]) : 0, "", Number(words[1]), Number(words[2]));
		else
			return "cannot read: " + line + Environment.NewLine;
		return Engine.Read();
	}

	/// <summary>NaN where the word is no number.</summary>
	private static float Number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : float.NaN;
}
