// Unity's part in building the scenes: there are no scene files, so the two scenes of the build settings are made
// here in code, the scripts' public fields filled as the scenes would fill them. Art is named blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// logo and lamp are set by Logo and read by Program.Screen while the game scene is not built.
	/// </summary>
	public static DonLogoScript logo;
	public static Light lamp;
	/// <summary>
	/// cam and linda are set by Game; Program treats an unset cam as being in the logo scene.
	/// </summary>
	public static camscript cam;
	public static playerscr linda;
	// The UI buttons by their command name: the Buttons that show it, and what a click on one of them calls.
	public static readonly Dictionary<string, (List<Button> on, Action click)> buttons = new Dictionary<string, (List<Button>, Action)>();

	// Unity's build settings: scene 0 is the logo, scene 1 the game.
	public static void Register() => Engine.scenes = new Action[] { Logo, Game };

	public static void Logo()
	{
		var logoObject = new GameObject("logo");
		logo = logoObject.AddComponent<DonLogoScript>();
		logo.LogoAn = logoObject.AddComponent<Animator>();
		logo.loadingbar = new GameObject("loadingbar");
		logo.pbar = Child("pbar", logo.loadingbar).AddComponent<Image>();
		// An x scale of 0 is the empty bar; Screen prints this x as the fill.
		logo.pbar.rectTransform.localScale = new Vector3(0, 1, 1);
		var lampObject = Child("lamp", logoObject);
		lamp = lampObject.AddComponent<Light>();
		lampObject.AddComponent<DonLogoLampScript>();
	}

	public static void Game()
	{
		// Button appends to existing lists, so without this a second load of the game scene would
		// keep the Buttons of the earlier load under each name.
		buttons.Clear();
		cam = new GameObject("Main Camera").AddComponent<camscript>();
		// The loops fill arrays that camscript already sized, so their lengths come from
		// camscript.
		for (int i = 0; i < cam.smoke.Length; i++)
			cam.smoke[i] = new GameObject("smoke" + i);
		for (int i = 0; i < cam.helltile.Length; i++)
			(cam.helltile[i] = Engine.Prefab("helltile" + i)).AddComponent<tilescr>();
		Art(cam.playagain, "playagain");
		Art(cam.diedpic, "diedpic");
		Art(cam.logopic, "logopic");
		// A single dps prefab with dpsscr and a ParticleSystem is shared by all four enemies.
		var dps = Engine.Prefab("dps");
		dps.AddComponent<dpsscr>();
		dps.AddComponent<ParticleSystem>();
		(cam.demon1 = Enemy("demon1")).AddComponent<demonscr>().dps = dps;
		(cam.demon2 = Enemy("demon2")).AddComponent<demonscr>().dps = dps;
		(cam.zombie1 = Enemy("zombie1")).AddComponent<zombiescript>().dps = dps;
		(cam.zombie2 = Enemy("zombie2")).AddComponent<zombiescript>().dps = dps;

		cam.mainpanel = new GameObject("main panel");
		cam.lostpanel = new GameObject("lost panel");
		cam.againpanel = new GameObject("play-again panel");
		cam.pausepanel = new GameObject("pause panel");
		cam.gamepanel = new GameObject("game panel");
		cam.firelogo = Child("firelogo", cam.mainpanel).AddComponent<Image>();
		cam.scoretext = Child("scoretext", cam.lostpanel).AddComponent<Text>();
		cam.deathimg = Child("deathimg", cam.lostpanel).AddComponent<Image>();
		cam.againimg = Child("againimg", cam.lostpanel).AddComponent<Image>();
		// The first Button call for a name fixes its click action; the second exit call only adds
		// its Button to the list.
		Button("run", cam.mainpanel, cam.gRun);
		Button("exit", cam.mainpanel, cam.gExit);
		Button("exit", cam.againpanel, cam.gExit);
		Button("pause", cam.gamepanel, cam.gPause);
		Button("resume", cam.pausepanel, cam.gResume);
		// adbtn keeps the ad button's GameObject, whose activeSelf Screen reports.
		cam.adbtn = Button("ad", cam.lostpanel, cam.gAd).gameObject;
		Button("noad", cam.lostpanel, cam.gDontAd);
		Button("again", cam.againpanel, cam.gAgain);

		var lindaObject = new GameObject("Linda");
		linda = lindaObject.AddComponent<playerscr>();
		// cam and linda reference each other through pscr and cscr.
		cam.pscr = linda;
		linda.cscr = cam;
		// The loop below gives each of the six jump, slide and attack states actionrun1 as its
		// entry in this Animator's exits.
		cam.linanim = lindaObject.AddComponent<Animator>();
		foreach (var action in new[] { "actionjump1", "actionjump2", "actionslide1", "actionslide2", "actionattack2", "actionattack3" })
			cam.linanim.exits[action] = "actionrun1";
		lindaObject.AddComponent<AudioSource>();
		Art(linda.aclip, "aclip");
		linda.dirlight = new GameObject("Directional Light").AddComponent<Light>();
		// Starts at 0.5; Screen prints this light's intensity.
		linda.dirlight.intensity = 0.5f;
		linda.distancetext = Child("distancetext", cam.gamepanel).AddComponent<Text>();
		linda.bjump = Button("jump", cam.gamepanel, linda.gJump);
		linda.bslide = Button("slide", cam.gamepanel, linda.gSlide);
		linda.battack = Button("attack", cam.gamepanel, linda.gAttack);

		// basetile is a plain object, not a prefab, with its own tilescr, so it counts among the
		// live tiles Screen reports.
		new GameObject("basetile").AddComponent<tilescr>();
		new GameObject("surroundings").AddComponent<surroundscr>().cscr = cam;
		new GameObject("surroundings2").AddComponent<surroundscr2>().cscr = cam;
	}

	static GameObject Child(string name, GameObject parent)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Enemies start at y 1000, the height above which Screen leaves them out.
	/// </summary>
	static GameObject Enemy(string name)
	{
		var enemy = new GameObject(name);
		enemy.AddComponent<Animator>();
		enemy.transform.position = new Vector3(0, 1000, 0);
		return enemy;
	}

	/// <summary>
	/// Fills each slot with a new blank T named after its index: "diedpic" gives diedpic0, diedpic1
	/// and so on.
	/// </summary>
	static void Art<T>(T[] slots, string name) where T : UnityEngine.Object, new()
	{
		for (int i = 0; i < slots.Length; i++)
			slots[i] = new T { name = name + i };
	}

	/// <summary>
	/// The Button is a child of the panel and is filed under name, so a click needs that panel
	/// active in the hierarchy; the Button is returned for fields that keep it.
	/// </summary>
	static Button Button(string name, GameObject panel, Action click)
	{
		var button = Child(name + " button", panel).AddComponent<Button>();
		if (!buttons.ContainsKey(name))
			buttons[name] = (new List<Button>(), click);
		buttons[name].on.Add(button);
		return button;
	}
}
