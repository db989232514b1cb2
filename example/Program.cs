// Plays the rest of the host's part: loads the menu, then reads commands from standard input,
// one a line: wait S, tap X Y, call NAME METHOD [N], show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Runs scenes from standard input: it registers them, loads scene 0, then splits each line on
// spaces and acts on its first word. Parse or call errors are printed with the line, and the loop
// goes on. Invariant culture keeps float.Parse and printed numbers using '.' as the decimal point.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Scenes.Load(0);
string line;
while ((line = Console.ReadLine()) != null) {
	var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try {
		switch (w.FirstOrDefault()) {
		case "wait": Scenes.Wait(float.Parse(w[1])); break;
		case "tap": Input.Touch(float.Parse(w[1]), float.Parse(w[2])); Engine.Frame(); break;
		// Words after METHOD must be integers; "call A Buy 2" passes one boxed int, 2.
		case "call": Scenes.Call(w[1], w[2], w.Skip(3).Select(n => (object)int.Parse(n)).ToArray()); break;
		case "show": Show(); break;
		// Blank lines split to an empty array, so FirstOrDefault is null and they're skipped.
		case null: break;
		default: Console.WriteLine("commands: wait S, tap X Y, call NAME METHOD [N], show"); break;
		}
	} catch (Exception e) {
		Console.WriteLine(line + ": " + e.Message);
	}
}

static void Show() {
	foreach (var g in Engine.Live) {
		var t = g.transform;
		var s = $"{g.name} at {t.position.x:0.##} {t.position.y:0.##} scale {t.localScale.x:0.##} rot {t.eulerAngles.z:0.#}";
		var text = g.GetComponent<Text>();
		if (text != null) s += $" text \"{text.text}\" colour {Colour(text.color)}";
		var image = g.GetComponent<Image>();
		if (image != null) s += $" fill {image.fillAmount:0.##} colour {Colour(image.color)} sprite {image.sprite?.name ?? "none"}";
		Console.WriteLine(s);
	}
	Console.WriteLine();
}

// Color32 channels print as bytes 0 to 255, in the order r,g,b,a.
static string Colour(Color32 c) => $"{c.r},{c.g},{c.b},{c.a}";
