// The start: plays Unity's part. It registers the two scenes, starts in scene 0 and runs the frames that the typed
// commands ask for (README), printing after each command one line of what the screen shows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
	{
		["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["right"] = KeyCode.RightArrow, ["escape"] = KeyCode.Escape,
	};

	public static int Main()
	{
		// Register fills Engine.scenes with Logo as scene 0 and Game as scene 1, so it runs before
		// Start(0).
		Scenes.Register();
		Engine.Start(0);
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries drops repeated spaces, so a blank or all-space line gives no
			// words and is skipped without printing anything.
			var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Run returns null when the command took effect, and then the screen line is printed
			// in place of a reason.
			System.Console.WriteLine(Run(words) ?? Screen());
			// Checked after every command, so the loop ends as soon as a frame sets
			// Application.quitting; end of input also returns 0.
			if (Application.quitting)
			{
				System.Console.WriteLine("the game quits");
				return 0;
			}
		}
		return 0;
	}

	// Carries out one command; the line it returns, if any, says why it did nothing.
	static string Run(string[] words)
	{
		int n = 0;
		// number is false when there is no second word or it is not an integer, and n stays 0:
		// "frames 3" runs three frames, while "frames x" falls through to the unknown-command
		// line.
		bool number = words.Length > 1 && int.TryParse(words[1], out n);
		string word = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "frames" when number:
				// Stops early once the game quits, so frames asked for after that are not run.
				for (int i = 0; i < n && !Application.quitting; i++)
					Engine.Frame();
				return null;
			case "touch":
				// Sets a one-finger touch, then runs one frame so the scripts see it.
				Input.touchCount = 1;
				Engine.Frame();
				return null;
			case "key" when keys.TryGetValue(word, out var key):
				Input.pressed = key;
				Engine.Frame();
				return null;
			// Clicks work only once the game scene exists and only for names registered in
			// Scenes.buttons.
			case "click" when Scenes.cam && Scenes.buttons.ContainsKey(word):
				var (on, click) = Scenes.buttons[word];
				// One name can have several Buttons, such as exit on the main and play-again
				// panels; the click counts if any of them is active in the hierarchy and enabled.
				if (!on.Any(b => b.gameObject.activeInHierarchy && b.enabled))
					return $"the {word} button does not show or is disabled: the click does nothing";
				click();
				Engine.Frame();
				return null;
			case "skip":
				// Returns a line, so no frame runs and the screen line is not printed.
				Advertisement.skipNext = true;
				return "the next rewarded video will be skipped";
			case "event" when number && Scenes.cam:
				// Hands the number to Linda's AnimEv as an animation event would, without running
				// a frame.
				Scenes.linda.gameObject.SendMessage("AnimEv", n);
				return null;
		}
		return $"unknown command, or a number or name missing: {string.Join(" ", words)}";
	}

	static string Screen()
	{
		// While cam is unset, the logo scene is the one showing.
		if (!Scenes.cam)
		{
			var logo = Scenes.logo;
			return $"logo at {logo.transform.position} | loading bar {(logo.loadingbar.activeSelf ? "shows" : "hidden")}, "
				+ $"filled {logo.pbar.rectTransform.localScale.x:0.00} | lamp {Scenes.lamp.intensity:0.00}";
		}
		var cam = Scenes.cam;
		var linda = Scenes.linda;
		var panels = new[] { cam.mainpanel, cam.lostpanel, cam.againpanel, cam.pausepanel, cam.gamepanel };
		var sound = linda.GetComponent<AudioSource>();
		// Names the first active panel in the order of the panels array, or "no panel" when none
		// is active.
		var screen = $"scene {cam.scene} | {panels.FirstOrDefault(p => p.activeSelf)?.name ?? "no panel"}"
			+ $" | Linda z {linda.transform.position.z:0.00} speed {linda.Lindaspeed}/{linda.MaxLindaspeed}"
			+ $" action {linda.getmyaction()} {cam.linanim.state}"
			+ $" | tiles {cam.tID(0)} {cam.tID(1)} {cam.tID(2)} {cam.tID(3)}, {UnityEngine.Object.FindObjectsOfType<tilescr>().Length} live"
			+ $" | light {linda.dirlight.intensity:0.00} | distance {linda.distancetext.text}";
		if (cam.mainpanel.activeSelf)
			screen += $" | fire logo {cam.firelogo.sprite?.name}";
		if (cam.lostpanel.activeSelf)
			screen += $" | score {cam.scoretext.text}, {cam.deathimg.sprite.name}, {cam.againimg.sprite.name},"
				+ $" ad button {(cam.adbtn.activeSelf ? "shows" : "hidden")}";
		screen += $" | sound {sound.clip?.name ?? "none"} {(sound.isPlaying ? "playing" : "stopped")}";
		// Enemies still at the y of 1000 set by Scenes.Enemy are left out; only those moved below
		// it are listed.
		foreach (var enemy in new[] { cam.demon1, cam.demon2, cam.zombie1, cam.zombie2 }.Where(e => e.transform.position.y < 1000))
			screen += $" | {enemy.name} z {enemy.transform.position.z:0} {enemy.GetComponent<Animator>().state}";
		return screen + $" | effects {UnityEngine.Object.FindObjectsOfType<dpsscr>().Length}";
	}
}
