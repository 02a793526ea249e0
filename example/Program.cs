// The start: does the Unity player's part, with the scenes built in code and typed keys.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class Program {

	/// <summary>
	/// Players get 1 &lt;&lt; 8 = 256 as their movement mask, which selects only bodies on this
	/// wall layer.
	/// </summary>
	const int wallLayer = 8;
	static readonly System.Collections.Generic.List<string> letters = "abcdefghijklmnopqrstuvwxyz".Select(c => c.ToString()).ToList();
	/// <summary>
	/// MakeMap gets these same colours, so '#' cells become grey blockers and 'X' cells white solid
	/// ones.
	/// </summary>
	static readonly Color blockerColor = new(0.5f, 0.5f, 0.5f), solidBlockerColor = new(1, 1, 1);

	static void Main(string[] args) {
		Load(File.ReadAllLines(args[0]));
		// The first frame runs with the empty key, then one frame per typed line, until input ends
		// (ReadLine gives null) or the game quits.
		for (var key = ""; key != null; key = Application.hasQuit ? null : Console.ReadLine()) {
			Application.RunFrame(key);
			// The 100 keyless frames release the key so GetKeyUp fires, and they give 2 seconds at
			// 0.02 each for tweens to end.
			for (int i = 0; i < 100; i++) Application.RunFrame();
			foreach (var (_, text) in GUI.labels) Console.WriteLine(text);
			foreach (var g in Application.scene.Where(g => g.GetComponent<GridMovement>() != null))
				Console.WriteLine($"{g.name} at {g.transform.position} facing {g.transform.rotation.eulerAngles.y}");
		}
	}

	public static void Load(string[] map) {
		Application.levels = new[] { "Game", "P1Dead", "P2Dead" };
		Application.onLoad = level => {
			if (level == "Game") Game(map);
			else {
				var dead = Spawn("Dead").AddComponent<Dead>();
				// The level names the loser, so "P1Dead" declares player 2 the victor.
				dead.victor = level == "P1Dead" ? "player 2" : "player 1";
				dead.possibleKeys = letters;
			}
		};
		Application.Open("Game");
	}

	static void Game(string[] map) {
		Spawn("Instructions").AddComponent<Instructions>();
		var texture = new Texture2D(map[0].Length, map.Length);
		// Rows are flipped: the top text row of a five-row map lands at y = 4.
		for (int y = 0; y < map.Length; y++)
			for (int x = 0; x < map[y].Length; x++)
				texture.SetPixel(x, map.Length - 1 - y, map[y][x] == '#' ? blockerColor : map[y][x] == 'X' ? solidBlockerColor : default);
		var make = Spawn("Map").AddComponent<MakeMap>();
		make.map = texture;
		make.blockerColor = blockerColor;
		make.solidBlockerColor = solidBlockerColor;
		// Body does not add to the scene, so the blockers and the shot are only templates to copy.
		make.blocker = Body("Blocker", wallLayer, 5);
		make.solidBlocker = Body("SolidBlocker", wallLayer, 5);
		make.blockSize = new Vector2(10, 10);
		make.bangMake = true;
		var shot = Body("Shot", 0, 1);
		shot.AddComponent<Projectile>().speed = 5;
		Player("P1", 9, 10, new Vector3(10, 0, 10), shot);
		// P2 starts two 10-unit cells in from the far corner, so a 7 by 5 map puts it at (50, 0,
		// 30).
		Player("P2", 10, 9, new Vector3(map[0].Length * 10 - 20, 0, map.Length * 10 - 20), shot);
	}

	static void Player(string name, int layer, int enemyLayer, Vector3 position, GameObject shot) {
		var body = Body(name, layer, 4);
		body.transform.position = position;
		Application.scene.Add(body);
		var player = body.AddComponent<GridMovement>();
		player.playerString = name;
		player.enemyLayer = enemyLayer;
		player.movementMask = 1 << wallLayer;
		player.projectile = shot;
		player.moveTime = 0.2f;
		player.defeatScreen = name + "Dead";
		player.possibleKeys = letters;
	}

	static GameObject Body(string name, int layer, float radius) {
		var body = new GameObject(name) { layer = layer };
		body.AddComponent<Collider>().radius = radius;
		return body;
	}

	static GameObject Spawn(string name) {
		var obj = new GameObject(name);
		Application.scene.Add(obj);
		return obj;
	}
}
