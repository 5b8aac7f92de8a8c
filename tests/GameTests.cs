/*
 * xUnit checks of the level that Program.Build makes, driven frame by frame through Program.Run.
 * xUnit creates a new GameTests instance for each test, so the level field rebuilds the scene each
 * time, and Scene.Clear resets the shared static objects, contacts and last keys before each test.
 * The helpers find objects by name, list the instantiated clones and run frames until a condition
 * holds. The tests then compare positions, colours and active flags.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	readonly Level level = Program.Build();

	/// <summary>
	/// Takes the last active match, so an instantiated Player or Clone is found rather than its
	/// inactive prefab of the same name.
	/// </summary>
	static GameObject Find(string name) => Scene.objects.LastOrDefault(o => o.name == name && o.activeSelf);

	/// <summary>
	/// Skip(1) drops the Clone prefab, which Build makes first, leaving the clones in creation
	/// order.
	/// </summary>
	static GameObject[] Clones() => Scene.objects.Where(o => o.tag == "Clone").Skip(1).ToArray();

	static GameObject Spawned()
	{
		Program.Run(25);
		return Find("Player");
	}

	static int Until(Func<bool> done)
	{
		int frames = 0;
		// Capped at 200 frames, so a condition that is never met returns 200 instead of looping
		// forever.
		for (; !done() && frames < 200; frames++)
		{
			Program.Run(1);
		}
		return frames;
	}

	[Fact]
	public void Walking()
	{
		var player = Spawned().transform;
		Program.Run(10, KeyCode.RightArrow);
		// Speed 5 over 10 frames of 0.02 s gives 1 unit.
		Assert.Equal(1, player.position.x, 3);
		Program.Run(10, KeyCode.LeftArrow, KeyCode.RightArrow);
		Assert.Equal(0, player.position.x, 3);
		Program.Run(10);
		Assert.Equal(0, player.position.x, 3);
	}

	[Fact]
	public void JumpingOnlyFromGroundOrClone()
	{
		var player = Spawned();
		Program.Run(10, KeyCode.UpArrow);
		Assert.True(player.transform.position.y > 1.5f);
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 8);
		GameObject.Instantiate(level.clone_prefab, new Vector3(5, 0.5f), Quaternion.identity);
		player.transform.position = new Vector3(5, 1.5f);
		Program.Run(100);
		// The clone spans y 0 to 1, so a resting player of height 1 is centred at 1.5.
		Assert.Equal(1.5f, player.transform.position.y, 3);
		Program.Run(1, KeyCode.UpArrow);
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 8);
	}

	[Fact]
	public void SpaceTurnsRecordingIntoClone()
	{
		var player = Spawned();
		Program.Run(5, KeyCode.RightArrow);
		var actions = player.GetComponent<Player>().actions;
		Program.Run(1, KeyCode.Space);
		// The stub's == treats a destroyed object as equal to null.
		Assert.True(player == null);
		var clone = Assert.Single(Clones());
		Assert.Same(actions, clone.GetComponent<Clone>().actions);
		Assert.False(clone.activeSelf);
		Assert.Equal(0, clone.transform.position.x);
		Program.Run(1);
		// With no player present, Space makes no second clone.
		Program.Run(1, KeyCode.Space);
		Assert.Single(Clones());
	}

	[Fact]
	public void ClonesSpawnInOrderThenPlayer()
	{
		Spawned();
		Program.Run(1, KeyCode.Space);
		Until(() => Find("Player") != null);
		Program.Run(1, KeyCode.Space);
		var clones = Clones();
		Until(() => clones[0].activeSelf);
		Assert.False(clones[1].activeSelf);
		// Each spawn comes 25 frames after the one before: a clone, another clone, then the
		// player.
		Assert.Equal(25, Until(() => clones[1].activeSelf));
		Assert.Null(Find("Player"));
		Assert.Equal(25, Until(() => Find("Player") != null));
	}

	[Fact]
	public void CloneReplaysThenStandsStill()
	{
		var player = Spawned();
		Program.Run(10, KeyCode.RightArrow, KeyCode.UpArrow);
		var jumped = player.transform.position;
		Program.Run(100, KeyCode.RightArrow);
		var end = player.transform.position;
		Program.Run(1, KeyCode.Space);
		var clone = Clones()[0];
		Until(() => clone.activeSelf);
		Program.Run(10);
		Assert.Equal(jumped.x, clone.transform.position.x, 3);
		Assert.Equal(jumped.y, clone.transform.position.y, 3);
		// One frame for each recorded action replays the whole recording.
		Program.Run(clone.GetComponent<Clone>().actions.Count);
		Assert.Equal(end.x, clone.transform.position.x, 3);
		Assert.Equal(end.y, clone.transform.position.y, 3);
		Program.Run(20);
		Assert.Equal(end.x, clone.transform.position.x, 3);
	}

	[Fact]
	public void PlateOpensDoorWhileHeld()
	{
		var door = Find("Door").transform;
		var plate = Find("Plate").GetComponent<SpriteRenderer>();
		Spawned();
		Program.Run(30, KeyCode.RightArrow);
		Assert.Equal(Color.green, plate.color);
		Assert.Equal(3, door.position.y);
		Program.Run(20, KeyCode.RightArrow);
		Assert.Equal(Color.red, plate.color);
		Assert.Equal(1, door.position.y);
		Program.Run(15, KeyCode.LeftArrow);
		Program.Run(1, KeyCode.Space);
		Until(() => Find("Clone") != null);
		Program.Run(80);
		Assert.Equal(Color.green, plate.color);
		Assert.Equal(3, door.position.y);
		Program.Run(24, KeyCode.RightArrow);
		Assert.Equal(3, door.position.y);
		Program.Run(10, KeyCode.LeftArrow);
		Assert.Equal(Color.green, plate.color);
		Assert.Equal(3, door.position.y);
	}

	[Fact]
	public void PlateMovesPlatformWhileHeld()
	{
		var platform = Find("Platform").transform;
		Spawned();
		Program.Run(30, KeyCode.LeftArrow);
		Program.Run(100);
		Assert.True(Vector3.Distance(new Vector3(-6, 4), platform.position) <= 0.05f);
		Program.Run(20, KeyCode.RightArrow);
		Program.Run(100);
		Assert.True(Vector3.Distance(new Vector3(-6, 1), platform.position) <= 0.05f);
	}
}
