using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Starts the program as the start command does (the example host), with its own PlayerPrefs
/// file, types the lines (a ' stands for a double quote) and gives back what it printed.
/// </summary>
public class Game
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
	public string houseAds = "http://localhost:9";

	public static readonly string[] Menu = { "wait 3" };
	public static readonly string[] Buses = { "wait 3", "click Play", "wait 3" };
	public static readonly string[] Levels = [.. Buses, "click Next"];
	public static readonly string[] Drive = { "enter Player 'Bus Collider'", "click SwitchMode" };
	public static readonly string[] Skip = { "click SkipLevel", "click SkipLevelYes", "wait 3", "click Next", "wait 3", "click HelpOk" };

	/// <summary>From the start to level 1 played with the first bus, past its help panel.</summary>
	public static string[] Level(int number)
	{
		return [.. Levels, "click Level" + number, "wait 2", "click HelpOk"];
	}

	/// <summary>From the start to the level, each level before it skipped.</summary>
	public static string[] SkipTo(int number)
	{
		return [.. Level(1), .. Skips(number - 1)];
	}

	/// <summary>That many levels skipped, one after another.</summary>
	public static string[] Skips(int count)
	{
		return Enumerable.Repeat(Skip, count).SelectMany(lines => lines).ToArray();
	}

	/// <summary>The line to hit each of the convicts or cars: only the level's target reacts.</summary>
	public static string[] HitAll(string hitter, string target, int count, string speed)
	{
		return Enumerable.Range(1, count).Select(n => "hit " + hitter + " '" + target + " " + n + "' " + speed).ToArray();
	}

	public string Play(params string[] lines)
	{
		ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		start.Environment["PLAYERPREFS"] = prefs;
		start.Environment["HOUSEADS_LINK"] = houseAds;
		using (Process process = Process.Start(start))
		{
			process.StandardInput.Write(string.Join("\n", lines.Select(line => line.Replace('\'', '"'))) + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	/// <summary>Each line that starts so, in order.</summary>
	public static string[] Lines(string output, string start)
	{
		return output.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.StartsWith(start)).ToArray();
	}

	/// <summary>What the last "show NAME" printed.</summary>
	public static string Show(string output, string name)
	{
		return Lines(output, name + ": ").Last();
	}

	/// <summary>Whether each "show NAME" found the object active, in order.</summary>
	public static bool[] Active(string output, string name)
	{
		return Lines(output, name + ": ").Select(line => line.StartsWith(name + ": active")).ToArray();
	}

	/// <summary>The value of a part of each "show NAME" line, such as "text" or "rotation".</summary>
	public static string[] Part(string output, string name, string part)
	{
		return Lines(output, name + ": ").Select(line => Regex.Match(line, ", " + part + @" (\([^)]*\)|""[^""]*""|\{[^}]*\}|[^,]+?)(,|$)").Groups[1].Value).ToArray();
	}

	/// <summary>The value of the key in each "prefs" listing, in order.</summary>
	public static string[] Pref(string output, string key)
	{
		return Lines(output, key + "=").Select(line => line.Substring(key.Length + 1)).ToArray();
	}
}
