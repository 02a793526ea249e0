using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the stand-in's static state, run one at a time.
public class GameTests {

	// P2 is walled in, out of P1's way.
	static readonly string[] open = { "#######", "#   # #", "#    ##", "#     #", "#######" };

	/// <summary>
	/// One frame runs Start on every component before P1's mover is returned.
	/// </summary>
	static GridMovement Load(params string[] map) {
		Program.Load(map);
		Frames(1);
		return Find("P1").GetComponent<GridMovement>();
	}

	static GameObject Find(string name) => Application.scene.First(g => g.name == name);
	static string[] Keys(GridMovement p) => new[] { p.upKey, p.leftKey, p.downKey, p.rightKey };
	static (Vector3, float) Place(Component c) => (c.transform.position, c.transform.rotation.eulerAngles.y);

	static void Frames(int count, params string[] keys) {
		Application.RunFrame(keys);
		for (int i = 1; i < count; i++) Application.RunFrame();
	}

	static void Move(GridMovement p, string key) {
		Frames(1, key);
		while (p.tweening) Frames(1);
	}

	[Fact]
	public void Steering() {
		var p1 = Load(open);
		var keys = Keys(p1);
		Frames(1, p1.upKey);
		Move(p1, p1.leftKey);
		Assert.Equal((new Vector3(20, 0, 10), 0f), Place(p1));
		// Four distinct keys, then a new up key, none of them; left, pressed in the step, is kept.
		Assert.Equal((5, keys[1]), (keys.Union(Keys(p1)).Count(), p1.leftKey));
		Move(p1, p1.leftKey);
		Assert.Equal(270, Place(p1).Item2);
		Move(p1, p1.rightKey);
		Move(p1, p1.downKey);
		Assert.Equal((new Vector3(10, 0, 10), 0f), Place(p1));
		var down = p1.downKey;
		Frames(1, down);
		Assert.Equal((false, down), (p1.tweening, p1.downKey));
	}

	[Fact]
	public void Shots() {
		var p1 = Load(open);
		Move(p1, p1.leftKey);
		var shot = Find("Shot");
		Assert.Equal(Place(p1), Place(shot.GetComponent<Projectile>()));
		Frames(10);
		Assert.DoesNotContain(shot, Application.scene);
		// In this 6 by 3 map, P1 starts at (10, 0, 10) and P2 at (6 × 10 − 20, 0, 3 × 10 − 20) =
		// (40, 0, 10), in the same row, so P1's shot can reach P2.
		p1 = Load("######", "#    #", "######");
		Move(p1, p1.upKey);
		Frames(10);
		Assert.Equal("P2Dead", Application.loadedLevelName);
	}

	[Fact]
	public void KeysOnScreen() {
		string Label(GridMovement p) => $"{p.upKey}\n{p.leftKey}, {p.downKey}, {p.rightKey}";
		var p1 = Load(open);
		Assert.Equal(new[] { (new Rect(0, 160, 213, 160), Label(p1)), (new Rect(426, 160, 213, 160), Label(Find("P2").GetComponent<GridMovement>())) }, GUI.labels);
	}

	[Fact]
	public void VictoryScreen() {
		Load(open);
		Application.Open("P2Dead");
		Frames(1);
		var key = Find("Dead").GetComponent<Dead>().restartKey;
		Assert.Equal("player 1 has won!\n\npress " + key + " to restart", GUI.labels.Single().Item2);
		// A key other than the restart key, pressed and then released over two frames, must leave
		// the defeat screen up.
		Frames(2, key == "a" ? "b" : "a");
		Assert.Equal("P2Dead", Application.loadedLevelName);
		Frames(2, key);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void Escape() {
		Load(open);
		Application.platform = RuntimePlatform.WebGLPlayer;
		Frames(2, "escape");
		Assert.False(Application.hasQuit);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Frames(2, "escape");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void Map() {
		// Load is called without a frame, so the block size can change before the first frame
		// starts the map's components.
		Program.Load(new[] { "#X ", "  #" });
		var make = Find("Map").GetComponent<MakeMap>();
		make.blockSize = new Vector2(10, 20);
		Frames(1);
		// Rows are flipped and cells are 10 by 20: the '#' in column 2 of the lower text row goes
		// to (20, 0, 0), while the upper row's '#' and 'X' sit at z = 20.
		Assert.Equal(new[] { ("Blocker", new Vector3(20, 0, 0)), ("Blocker", new Vector3(0, 0, 20)), ("SolidBlocker", new Vector3(10, 0, 20)) },
			Application.scene.Where(g => g.name.EndsWith("Blocker")).Select(g => (g.name, g.transform.position)));
		Assert.False(make.bangMake);
	}
}
