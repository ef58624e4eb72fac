// The example host: it plays the engine's part for the scripts. It builds the levels' objects as their
// scenes would hold them, runs frames, and turns typed commands into touches, button presses and
// triggers, printing the state after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Game
{
	const float FrameSeconds = 0.02f;
	
	static readonly string[] PlayerPanels = { "Internet", "GameOverTablet", "NotEnoughMoney", "ScoreResultPanel", "InteractButton", "partickle",
		"Sold_1", "Sold_2", "Sold_3", "Sold_4", "Heart_1", "Heart_2", "Heart_3", "Heart_4" };
	static readonly string[] Labels = { "label", "Hlabel", "ScoreLabel", "ScoreResult", "InterLabel" };
	static readonly string[] Weapons = { "Knife", "BuyBat", "BuyAxe", "Buykatana" };
	static readonly string[] MenuPanels = { "Weapons", "Underpants", "Wedding", "BatTablet", "AxeTablet", "KatanaTablet", "Pants_1", "Pants_2", "Pants_3",
		"RingsPanel", "DressWeddingPanel", "TuxedoPanel", "FlowersPanel" };
	static readonly string[] Zones = { "Diary", "ScoreDesk", "ExitGame", "ToGym", "Locker room", "Hall", "Class 3-4" };
	static readonly string[] Flags = { "Speed", "Hit", "Death", "Idle" };
	
	// The names whose visibility the state reports.
	static readonly HashSet<string> Shown = new HashSet<string> { "JoyStick_1", "Blood(Clone)", "SenpaiSlave", "SenpaiPet" };
	
	public static void Main ()
	{
		Console.WriteLine (Launch ());
		string line;
		while (!Engine.QuitCalled && (line = Console.ReadLine ()) != null)
			Console.WriteLine (Run (line));
	}
	
	/// <summary>
	/// Starts the game on the first level, with what PlayerPrefs has saved, and runs its first frame.
	/// </summary>
	public static string Launch ()
	{
		Engine.Levels = new[] { "Class 3-4", "Hall", "Lockerroom", "Bathroom" };
		Engine.BuildLevel = Build;
		Engine.Launch ();
		Engine.Frame (FrameSeconds);
		return State ();
	}
	
	/// <summary>
	/// Carries out one typed command and returns the state after it, or one error line.
	/// </summary>
	public static string Run (string line)
	{
		string[] words = line.Trim ().Split (' ', 2);
		string name = words.Length > 1 ? words[1].Trim () : "";
		GameObject player = PlayerController.Player_1.gameObject;
		float x, y;
		switch (words[0])
		{
		case "stick":
			string[] offset = name.Split (' ');
			if (offset.Length != 2 || !float.TryParse (offset[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse (offset[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				return "error: stick takes X and Y";
			PlayerController.Player_1.joystick.Touch (x, y);
			break;
		case "release":
			PlayerController.Player_1.joystick.Release ();
			break;
		case "wait":
			if (!float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out x) || x < 0)
				return "error: wait takes seconds";
			for (int frame = (int) Math.Round (x / FrameSeconds); frame > 0 && !Engine.QuitCalled; frame--)
				Engine.Frame (FrameSeconds);
			break;
		case "enter":
		case "leave":
			GameObject other = GameObject.Find (name);
			if (other == null || other.GetComponent<Collider> () == null)
				return "error: no active object with a collider named " + name;
			player.SendMessage (words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider> ());
			break;
		case "press":
			if (!(player.SendMessage (name) | RootmenuController.Root.gameObject.SendMessage (name)))
				return "error: no button named " + name;
			break;
		default:
			return "error: unknown command " + words[0];
		}
		return Engine.QuitCalled ? "quit" : State ();
	}
	
	/// <summary>
	/// One level as its scene would hold it. Every level holds the same objects.
	/// </summary>
	static void Build (string level)
	{
		GameObject player = new GameObject ("Player");
		player.tag = "Player";
		player.transform.position = new Vector3 (10, 1, -6);
		player.AddComponent<Rigidbody> ();
		player.AddComponent<Animator> ();
		player.AddComponent<AudioSource> ();
		PlayerController controller = player.AddComponent<PlayerController> ();
		controller.Speed = 5;
		controller.rotationSpeed = 3;
		controller.JoyStick_1 = Child ("JoyStick_1", player);
		controller.joystick = controller.JoyStick_1.AddComponent<Joystick> ();
		foreach (string name in Labels)
			Wire (controller, name, Child (name, player).AddComponent<UILabel> ());
		foreach (string name in PlayerPanels)
			Wire (controller, name, Child (name, player));
		foreach (string name in Weapons)
			Wire (controller, name, Child (name, player)).AddComponent<SphereCollider> ();
		controller.Blood = Engine.Prefab ("Blood");
		controller.Blood.AddComponent<SelfDestroy> ();
		controller.Bloodspawn = Child ("Bloodspawn", player).transform;
		controller.CoinSound = new AudioClip { name = "Coin" };
		controller.AttackSound = new AudioClip { name = "Attack" };
		
		GameObject camera = new GameObject ("Main Camera");
		camera.transform.position = player.transform.position + new Vector3 (0, 3, -6);
		camera.AddComponent<CameraController> ().target = player;
		
		GameObject menu = new GameObject ("Shop Menu");
		RootmenuController shop = menu.AddComponent<RootmenuController> ();
		foreach (string name in MenuPanels)
			Wire (shop, name, Child (name, menu)).SetActive (!name.EndsWith ("Panel"));
		
		foreach (string name in new[] { "SenpaiSlave", "SenpaiPet" })
		{
			GameObject senpai = new GameObject (name);
			senpai.transform.position = new Vector3 (name == "SenpaiPet" ? 7 : 13, 1, -3);
			senpai.AddComponent<SenpaiBehavior> ();
			senpai.AddComponent<NavMeshAgent> ();
			senpai.AddComponent<Animator> ();
			senpai.AddComponent<Collider> ();
		}
		foreach (string name in Zones)
			new GameObject (name).AddComponent<Collider> ();
		foreach (string name in new[] { "Coin_1", "Coin_2", "Coin_3", "Diamond_1", "Diamond_2", "Enemy" })
		{
			GameObject pickup = new GameObject (name);
			pickup.tag = name.StartsWith ("Coin") ? "Pick Up" : name.Split ('_')[0];
			pickup.AddComponent<Collider> ();
		}
	}
	
	static GameObject Child (string name, GameObject parent)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}
	
	/// <summary>
	/// Sets a script's public field by name, as a scene does, and reports the object's visibility if it
	/// is a game object.
	/// </summary>
	static T Wire<T> (MonoBehaviour script, string field, T value) where T : UnityEngine.Object
	{
		script.GetType ().GetField (field).SetValue (script, value);
		if (value is GameObject)
			Shown.Add (value.name);
		return value;
	}
	
	/// <summary>
	/// The level, the labels, where the player, camera and Senpai are, the animation flags that are set,
	/// the last sound and what is shown.
	/// </summary>
	static string State ()
	{
		PlayerController player = PlayerController.Player_1;
		AudioSource source = player.GetComponent<AudioSource> ();
		List<string> senpai = new List<string> ();
		List<string> flags = new List<string> ();
		List<string> shown = new List<string> ();
		foreach (GameObject go in Engine.Scene)
		{
			if (!go.activeSelf)
				continue;
			if (go.GetComponent<SenpaiBehavior> () != null)
				senpai.Add (go.name + " " + go.transform.position);
			Animator animator = go.GetComponent<Animator> ();
			foreach (string flag in Flags)
				if (animator != null && animator.GetBool (flag))
					flags.Add (go.name + "." + flag);
			if (Shown.Contains (go.name))
				shown.Add (go.name);
		}
		return "level: " + Application.loadedLevelName
			+ "\nlabels: coins " + player.label.text + " | health " + player.Hlabel.text + " | " + player.ScoreLabel.text
			+ " | " + player.ScoreResult.text + " | interact: " + player.InterLabel.text
			+ "\nplayer: " + player.transform.position + " yaw " + player.transform.eulerAngles.y.ToString ("F1", CultureInfo.InvariantCulture)
			+ "; camera: " + CameraController.Camera_1.transform.position
			+ "\nsenpai: " + string.Join (", ", senpai)
			+ "\nflags: " + string.Join (" ", flags)
			+ "\nsound: " + (source.clip == null ? "none" : source.clip.name + " " + source.volume.ToString ("F2", CultureInfo.InvariantCulture))
			+ "\nshown: " + string.Join (" ", shown);
	}
}
