// The start: does Unity's part for the game's scripts. It builds the menu scene and the race scene
// in code, runs the frames, hands each line of standard input to the scripts as a click would, and
// prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	// The scene's script whose public fields the builder set, as Unity's inspector would.
	public static MonoBehaviour controller;

	// In the race: the player's swimmer, then the racers.
	public static List<Transform> swimmers = new List<Transform>();

	public static void Main(){
		Boot();
		Print();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			Do(line.Trim());
			Print();
		}
	}

	/// <summary>
	/// A new run: empty PlayerPrefs and the menu scene.
	/// </summary>
	public static void Boot(){
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Engine.quit = false;
		Engine.scenes = new Action[] { BuildMenu, BuildRace };
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>
	/// One line of input: a button's name, "level N" or "wait S"; then one frame.
	/// </summary>
	public static void Do(string line){
		string[] words = line.Split(' ');
		if(words[0] == "wait"){
			for(int i = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); i > 1 && !Engine.quit; i--){
				Engine.Frame();
			}
		}else if(words[0] == "level" && controller is MainMenu menu){
			menu.LevelSelction(int.Parse(words[1]));
		}else if(controller is MainMenu m){
			m.buttonsargs(line);
		}else{
			((GameManager)controller).Buttonargs(line);
		}
		Engine.Frame();
	}

	static void BuildMenu(){
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		Fill(menu, "shoppanel", "levelselectionpanel", "settingpanel", "quitpanel", "skillpanel", "loadinpanel", "buyPanel", "models");
		menu.menusound.Play();
	}

	static void BuildRace(){
		GameObject player = new GameObject("player") { tag = "Player" };
		swimmers = new List<Transform> { player.AddComponent<PlayerSwimmer>().transform };
		new GameObject("Timer").AddComponent<Timer>();
		foreach(float speed in new float[] { 2.5f, 3f, 3.5f, 4f }){
			Racer racer = new GameObject("racer").AddComponent<Racer>();
			racer.speed = speed;
			swimmers.Add(racer.transform);
		}
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.player = player;
		Fill(game, "HUD", "levelCompletePanel", "levelFailedPanel", "levelPausePanel", "instructionpanle", "loadingPanel", "myCam");
		for(int i = 0; i < 4; i++){
			GameObject model = new GameObject("swimmer " + i);
			model.transform.parent = game.PlayerSelect.transform;
			model.SetActive(false);
		}
	}

	/// <summary>
	/// Sets each public instance field of the controller that is still empty from its type and
	/// name; the named ones start inactive.
	/// </summary>
	static void Fill(MonoBehaviour c, params string[] inactive){
		controller = c;
		foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)){
			Type t = f.FieldType;
			if(f.GetValue(c) != null){
				continue;
			}
			int size = f.Name == "models" ? 4 : f.Name == "levels" ? 3 : f.Name == "names" ? 12 : t == typeof(Sprite[]) ? 2 : 5;
			if(t == typeof(GameObject)){
				f.SetValue(c, Make(f.Name, inactive));
			}else if(t == typeof(Text) || t == typeof(Image) || t == typeof(AudioSource)){
				f.SetValue(c, Make(f.Name, inactive).AddComponent(t));
			}else if(t == typeof(GameObject[])){
				f.SetValue(c, Enumerable.Range(0, size).Select(i => Make(f.Name + "[" + i + "]", inactive)).ToArray());
			}else if(t == typeof(Transform[])){
				// Camera anchors: p1, p2 and p3 each at its own distance along the pool.
				f.SetValue(c, Enumerable.Range(0, size).Select(i => Make(f.Name + "[" + i + "]", inactive).transform).ToArray());
				foreach(Transform anchor in (Transform[])f.GetValue(c)){
					anchor.position = new Vector3(0, 2, 10 * (f.Name[1] - '0'));
				}
			}else if(t == typeof(Sprite[])){
				f.SetValue(c, new Sprite[] { new Sprite { name = f.Name + " off" }, new Sprite { name = f.Name + " on" } });
			}else if(t == typeof(string[])){
				f.SetValue(c, Enumerable.Range(1, size).Select(i => "racer " + i).ToArray());
			}
		}
	}

	static GameObject Make(string name, string[] inactive){
		GameObject o = new GameObject(name);
		o.SetActive(!inactive.Contains(name.Split('[')[0]));
		if(name == "musicButton" || name == "soundButton"){
			o.AddComponent<Button>().image = o.AddComponent<Image>();
		}else if(name == "poolcam" || name.StartsWith("myCam")){
			o.AddComponent<Camera>();
		}
		return o;
	}

	/// <summary>
	/// The screen in a few lines: the open panels and buttons, the texts, the bars and button
	/// sprites, and in the race how far each swimmer has swum.
	/// </summary>
	public static void Print(){
		List<string> open = new List<string>(), texts = new List<string>(), images = new List<string>();
		foreach(FieldInfo f in controller.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)){
			object v = f.GetValue(controller);
			foreach(GameObject o in (v as GameObject[]) ?? new[] { v as GameObject }){
				if(o != null && o.activeSelf){
					open.Add(o.name);
				}
				Button b = o?.GetComponent<Button>();
				if(b != null){
					images.Add(o.name + "=" + b.image.sprite.name);
				}
			}
			if(v is Text text && !string.IsNullOrEmpty(text.text)){
				texts.Add(f.Name + "=" + text.text);
			}else if(v is Image image){
				images.Add(f.Name + "=" + image.fillAmount);
			}
		}
		Console.WriteLine("scene " + Application.loadedLevel + " | open: " + string.Join(" ", open));
		if(texts.Count > 0){
			Console.WriteLine("text: " + string.Join(" | ", texts));
		}
		if(images.Count > 0){
			Console.WriteLine("bars and buttons: " + string.Join(" ", images));
		}
		if(controller is GameManager game){
			Console.WriteLine("swum: player, racers " + string.Join(" ", swimmers.Select(s => s.position.z.ToString("f1")))
				+ " | stamina " + PlayerSwimmer.stamina.ToString("f2") + " | clock " + Timer.ins.time.ToString("f2")
				+ " | camera at " + game.myCam[0].transform.position.z);
		}
		Console.WriteLine();
	}
}
