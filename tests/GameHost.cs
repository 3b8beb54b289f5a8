using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// The built host run as a player's launch: a fresh process, typed commands, a data folder of the
/// test's own.
/// </summary>
public sealed class GameHost : IDisposable {
	private readonly Process m_process;
	private readonly StringBuilder m_output = new StringBuilder();

	public GameHost(string data, string options = "") {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --data \"" + data + "\" " + options) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		m_process = Process.Start(start);
	}

	/// <summary>
	/// A new data folder, removed when the tests end.
	/// </summary>
	public static string NewData() {
		string data = Directory.CreateTempSubdirectory("game-test").FullName;
		AppDomain.CurrentDomain.ProcessExit += (sender, args) => Directory.Delete(data, true);
		return data;
	}

	/// <summary>
	/// Types the commands, ends the input and returns all that the game printed.
	/// </summary>
	public static string RunIn(string data, string options, params string[] commands) {
		using (GameHost host = new GameHost(data, options)) {
			host.Send(commands);
			host.m_process.StandardInput.Close();
			return host.m_process.StandardOutput.ReadToEnd();
		}
	}

	public static string Run(string options, params string[] commands) {
		return RunIn(NewData(), options, commands);
	}

	public void Send(params string[] commands) {
		foreach (string command in commands) {
			m_process.StandardInput.WriteLine(command);
		}
		m_process.StandardInput.Flush();
	}

	/// <summary>
	/// Prints the screen and returns what came out since the last call, up to its world line.
	/// </summary>
	public string Screen() {
		Send("screen");
		string line;
		int start = m_output.Length;
		do {
			line = m_process.StandardOutput.ReadLine();
			m_output.AppendLine(line);
		} while (line != null && !line.StartsWith("[world]"));
		return m_output.ToString(start, m_output.Length - start);
	}

	public void Dispose() {
		m_process.StandardInput.Close();
		m_process.WaitForExit();
	}

	/// <summary>
	/// The printed screens, each up to and with its world line.
	/// </summary>
	public static string[] Screens(string output) {
		return Regex.Split(output, @"(?<=\[world\][^\n]*\n)");
	}

	/// <summary>
	/// The numbers after a word of the last world line, e.g. World(screen, "car") gives x, y, z.
	/// </summary>
	public static float[] World(string screen, string word) {
		string[] words = screen.Split('\n').Last(l => l.StartsWith("[world]")).Split(' ');
		return words.Skip(Array.IndexOf(words, word) + 1).TakeWhile(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
			.Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>
	/// The text of the last printed label of that name, or null.
	/// </summary>
	public static string Label(string screen, string name) {
		MatchCollection found = Regex.Matches(screen, "  label " + name + ": ([^ \n]*)");
		return found.Count == 0 ? null : found[found.Count - 1].Groups[1].Value.Trim();
	}

	public static string Pref(string data, string key) {
		Match found = Regex.Match(File.ReadAllText(Path.Combine(data, "prefs.json")), "\"" + key + "\":\"([^\"]*)\"");
		return found.Success ? found.Groups[1].Value : null;
	}
}
