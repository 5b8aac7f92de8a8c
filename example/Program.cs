// The start: plays Unity's part for one small level, then runs "FRAMES KEY..." lines from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static Level Build()
	{
		Scene.Clear();
		// Height 1 centred at y = -0.5 puts the ground's top at y = 0.
		Box("Ground", 0, -0.5f, 40, 1).tag = "Ground";
		var door = Box("Door", 12, 1, 1, 2);
		door.tag = "Ground";
		door.AddComponent<Door>();
		Plate("Plate", 3, door);
		var platform = Box("Platform", -6, 1, 2, 0.5f);
		var moving = platform.AddComponent<MovingPlatform>();
		moving.target_destination = new Vector3(-6, 4);
		moving.speed = 2;
		Plate("Plate2", -3, platform);
		var level = new GameObject("Level").AddComponent<Level>();
		level.spawn_point = new GameObject("Spawn");
		level.spawn_point.transform.position = new Vector3(0, 0.5f);
		level.player_prefab = Prefab<Player>("Player");
		level.clone_prefab = Prefab<Clone>("Clone");
		return level;
	}

	static GameObject Box(string name, float x, float y, float width, float height)
	{
		var box = new GameObject(name);
		box.transform.position = new Vector3(x, y);
		box.transform.localScale = new Vector3(width, height, 1);
		box.AddComponent<Collider2D>();
		return box;
	}

	static void Plate(string name, float x, GameObject connection)
	{
		// 0.1 high and centred at y = 0.05, so the plate spans 0 to 0.1 on top of the ground.
		var plate = Box(name, x, 0.05f, 1, 0.1f);
		// Bodies pass through a trigger, and the stub physics only reports trigger messages for
		// it.
		plate.GetComponent<Collider2D>().isTrigger = true;
		plate.AddComponent<SpriteRenderer>().color = Color.red;
		plate.AddComponent<Button>().connection = connection;
	}

	static GameObject Prefab<T>(string tag) where T : Character, new()
	{
		var prefab = Box(tag, 0, 0, 1, 1);
		prefab.tag = tag;
		prefab.AddComponent<Rigidbody2D>();
		prefab.AddComponent<T>().speed = 5;
		// Inactive, so Scene.Active skips it: it gets no frame messages and no physics, and Main
		// doesn't print it.
		prefab.SetActive(false);
		return prefab;
	}

	public static void Run(int frames, params KeyCode[] keys)
	{
		// All frames of one call hold the same keys. Scene.Frame copies them to Input.last, so
		// GetKeyDown fires only in the first frame, and not at all if the previous call held that
		// key too.
		Input.keys = keys.ToHashSet();
		for (int i = 0; i < frames; i++)
		{
			Scene.Frame();
		}
	}

	static void Main()
	{
		Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// "10 RightArrow UpArrow" runs 10 frames holding both keys.
			Run(int.Parse(words[0]), words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
			foreach (var o in Scene.objects.Where(o => o.activeSelf))
			{
				var sprite = o.GetComponent<SpriteRenderer>();
				// Only sprite objects get a colour word, and any colour but green prints as red.
				Console.WriteLine($"{o.name} {o.transform.position}{(sprite == null ? "" : sprite.color == Color.green ? " green" : " red")}");
			}
			Console.WriteLine();
		}
	}
}
