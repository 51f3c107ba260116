// The host's part: starts the game at its start screen (Loading) and reads one command a line,
// running frames of the stand-in engine and printing each new call to the phone's activity.
// With --saves FILE the saves are read from FILE and written back after each command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Printed once at start and again for any command word that Run does not know; each listed
	/// command has a matching case in Run.
	/// </summary>
	const string Help = "commands: tap PATH | frames N | send PATH METHOD [ARG] | key NAME | mouse X Y [down|up] | drag PATH DX DY | show [PATH] | pref KEY | quit (quote a PATH or ARG with spaces)";
	/// <summary>
	/// Index into Engine.ActivityCalls of the first call not yet printed; PrintCalls moves it
	/// forward, so each call is printed once over the whole session.
	/// </summary>
	static int printedCalls;

	public static void Main(string[] args)
	{
		// Set before the first scene is built and framed, so anything that reads it during that
		// frame sees the choice; without --chinese the language is English.
		Application.systemLanguage = args.Contains("--chinese") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
		if (args.Contains("--offline")) {
			Application.internetReachability = NetworkReachability.NotReachable;
		}
		// Position of the flag, or -1; the file name is the argument right after it.
		int saves = Array.IndexOf(args, "--saves");
		string savesFile = saves >= 0 ? args[saves + 1] : null;
		// A missing file is not an error: play starts with no saves, and the first write after a
		// command creates the file.
		if (savesFile != null && File.Exists(savesFile)) {
			// The file is a flat JSON object of strings, fed straight into PlayerPrefs and not
			// through CryptoPrefs, so it must hold keys and values in their stored encrypted form,
			// the same form the loop writes back.
			foreach (var pref in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(savesFile))) {
				PlayerPrefs.SetString(pref.Key, pref.Value);
			}
		}
		// The builders must be registered before LoadScene can find "Loading" by name.
		Scenes.Register();
		SceneManager.LoadScene("Loading");
		// One frame runs before the first prompt, so the start screen's scripts get their first
		// frame and any activity calls they make are printed below the help.
		Engine.Frame();
		Console.WriteLine(Help);
		PrintCalls();
		string line;
		// The loop ends at end of input or a line that trims to "quit"; saves are written only
		// after a command, so quitting adds no write.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			List<string> words = Split(line);
			// A blank line gives no words and is skipped, with no frame, printing or save.
			if (words.Count == 0) {
				continue;
			}
			try {
				Run(words);
			} catch (Exception e) {
				// A TargetInvocationException carries the real error as its InnerException, so
				// that message is printed instead of the wrapper's.
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
			PrintCalls();
			// The saves as they are stored: encrypted keys and values, as the phone keeps them.
			if (savesFile != null) {
				// The whole PlayerPrefs set is rewritten after every command, failed ones
				// included, so the file follows the current saves.
				File.WriteAllText(savesFile, JsonSerializer.Serialize(PlayerPrefs.Keys.ToDictionary(key => key, key => PlayerPrefs.GetString(key))));
			}
		}
	}

	static void Run(List<string> words)
	{
		// All words after the command, joined by single spaces, so tap and show accept an unquoted
		// path with spaces such as Scroll View/cat_0.
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0]) {
		case "tap":
			// Whether or not the click is accepted, one frame still runs.
			if (!Engine.Click(Find(rest))) {
				Console.WriteLine("refused: " + rest + " is not shown");
			}
			Engine.Frame();
			break;
		case "frames":
			// Running several frames lets timed work come due, such as a delayed Invoke.
			Engine.Frames(int.Parse(words[1]));
			break;
		case "send":
			// A fourth word becomes the single argument; any further words are ignored.
			Send(Find(words[1]), words[2], words.Count > 3 ? words[3] : null);
			Engine.Frame();
			break;
		case "key":
			// Key names are matched to KeyCode members ignoring case, so "space" gives
			// KeyCode.Space.
			Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
			Engine.Frame();
			break;
		case "mouse":
			// Screen coordinates with z 0; an optional fourth word sets the button, "down"
			// pressing it and any other word releasing it.
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			if (words.Count > 3) {
				Input.SetMouseButton(words[3] == "down");
			}
			Engine.Frame();
			break;
		case "drag":
			// The path is every word between "drag" and the last two, so "drag Scroll View -600 0"
			// finds "Scroll View" and drags it by (-600, 0).
			Engine.Drag(Find(string.Join(" ", words.Skip(1).Take(words.Count - 3))), new Vector2(float.Parse(words[^2]), float.Parse(words[^1])));
			Engine.Frame();
			break;
		case "show":
			// With a path only that object's subtree is printed; without one, every root object's.
			foreach (GameObject root in words.Count > 1 ? new[] { Find(rest) } : Engine.RootObjects.ToArray()) {
				Show(root.transform, 0);
			}
			break;
		case "pref":
			// KEY is the plain name such as cat1_coin_golds, since CryptoPrefs encrypts it; an
			// unparsable stored value prints as 0.
			Console.WriteLine(CryptoPrefs.HasKey(words[1]) ? words[1] + " = " + CryptoPrefs.GetInt(words[1], 0) : words[1] + " is not saved");
			break;
		default:
			Console.WriteLine(Help);
			break;
		}
	}

	// Unity's SendMessage, as the Android plugin, an animation event or a physics event delivers it.
	static void Send(GameObject target, string method, string arg)
	{
		if (arg == null) {
			target.SendMessage(method);
			return;
		}
		// Takes the parameter type of the first component method of that name, public or not, that
		// has exactly one parameter; if none has, the argument is sent as text.
		Type parameter = target.GetComponents<MonoBehaviour>()
			.Select(behaviour => behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			.Where(found => found != null && found.GetParameters().Length == 1)
			.Select(found => found.GetParameters()[0].ParameterType).FirstOrDefault() ?? typeof(string);
		object value = arg;
		// GameObject and Collider parameters take another object's path, resolved with Find; a
		// Collider comes from that object's own Collider component.
		if (parameter == typeof(GameObject)) {
			value = Find(arg);
		} else if (parameter == typeof(Collider)) {
			value = Find(arg).GetComponent<Collider>();
		} else if (parameter != typeof(string)) {
			// Other types, such as int, float or bool, are parsed from the text; unparsable text
			// throws, and Main prints the error.
			value = Convert.ChangeType(arg, parameter);
		}
		target.SendMessage(method, value);
	}

	// A path from a root object ("Canvas/Start/Music"), or else any live object of that name.
	static GameObject Find(string path)
	{
		// Split at the first '/' only: "Canvas/Start/Music" gives "Canvas" and "Start/Music".
		string[] parts = path.Split('/', 2);
		// Active roots are tried first, since false sorts before true, so a name shared with an
		// inactive prefab root resolves to the live object.
		foreach (GameObject root in Engine.RootObjects.OrderBy(root => !root.activeSelf)) {
			if (root.name == parts[0]) {
				Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
				if (found != null) {
					return found.gameObject;
				}
			}
		}
		// Fallback: a depth-first search through every root's tree, inactive objects included, for
		// a name equal to the whole string; the first match in root order wins.
		foreach (GameObject root in Engine.RootObjects) {
			Transform found = Named(root.transform, path);
			if (found != null) {
				return found.gameObject;
			}
		}
		throw new ArgumentException("no object " + path);
	}

	static Transform Named(Transform parent, string name)
	{
		// The parent is checked before its children, so the shallowest match along the first
		// branch wins.
		if (parent.name == name) {
			return parent;
		}
		foreach (Transform child in parent) {
			Transform found = Named(child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	// The active objects with their texts, sprite names and animation states, and where each object of
	// the game world is and how it is turned.
	static void Show(Transform node, int depth)
	{
		// activeSelf is checked per node, so an inactive object hides its whole subtree.
		if (!node.gameObject.activeSelf) {
			return;
		}
		string line = new string(' ', depth * 2) + node.name;
		Text text = node.GetComponent<Text>();
		Image image = node.GetComponent<Image>();
		Animator animator = node.GetComponent<Animator>();
		if (text != null) {
			line += " \"" + text.text + "\"";
		}
		if (image != null && image.sprite != null) {
			line += " [" + image.sprite.name + "]";
		}
		// Only partial fills are printed; a bar at 0.4 shows "fill 0.40".
		if (image != null && image.fillAmount < 1) {
			line += " fill " + image.fillAmount.ToString("0.00");
		}
		if (animator != null && !string.IsNullOrEmpty(animator.CurrentState)) {
			line += " <" + animator.CurrentState + ">";
		}
		// Anything whose root is not named Canvas counts as game world; UI objects with a
		// Collider, such as photo, also print their position.
		bool world = node.root.name != "Canvas";
		if (world || node.GetComponent<Collider>() != null) {
			line += " at " + node.position;
			if (Camera.main != null && world) {
				line += " screen " + (Vector2)Camera.main.WorldToScreenPoint(node.position);
			}
		}
		if (world && node.localRotation != Quaternion.identity) {
			line += " turned " + Euler(node.localRotation);
		}
		Console.WriteLine(line);
		foreach (Transform child in node) {
			Show(child, depth + 1);
		}
	}

	// Euler angles in degrees, in Unity's order (z, then x, then y), each in -180..180.
	static Vector3 Euler(Quaternion q)
	{
		// Clamp keeps Asin's input in range against rounding. For a 90° turn about y, q = (0,
		// 0.7071, 0, 0.7071) gives x = asin(0) = 0, y = atan2(1, 0) = 90° and z = atan2(0, 1) = 0.
		double x = Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
		double y = Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
		double z = Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
		return new Vector3((float)x, (float)y, (float)z) * Mathf.Rad2Deg;
	}

	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		string word = null;
		bool quoted = false;
		// The appended space makes the last word end through the same branch as the others.
		foreach (char c in line + " ") {
			if (c == '"') {
				quoted = !quoted;
				// A quote makes the word non-null, so "" yields an empty word; the quotes
				// themselves are dropped, and "Scroll View" becomes one word.
				word = word ?? "";
			} else if (c == ' ' && !quoted) {
				if (word != null) {
					words.Add(word);
				}
				word = null;
			} else {
				word = (word ?? "") + c;
			}
		}
		return words;
	}

	static void PrintCalls()
	{
		for (; printedCalls < Engine.ActivityCalls.Count; printedCalls++) {
			Console.WriteLine("activity: " + Engine.ActivityCalls[printedCalls]);
		}
	}
}
