/*
 * Runs the record-and-replay loop. Space turns the current player's recorded actions into a new
 * clone, removes the player and restarts. A timer then reactivates the clones one at a time at the
 * spawn point before it spawns a fresh player.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level : MonoBehaviour
{
	public GameObject spawn_point;
	public GameObject goal_point;
	public GameObject player_prefab;

	public GameObject clone_prefab;
	float clone_spawn_timer = 0.5f;
	float clone_spawn_timer_current = 0.5f;
	int clone_spawn_index;

	List<GameObject> clones = new List<GameObject>();
	GameObject player;
	

	// Start is called before the first frame update
	void Start()
    {
		StartLevel();
    }

	void StartLevel()
	{
		clone_spawn_index = 0;
		foreach (GameObject clone in clones)
		{
			clone.SetActive(false);
			clone.GetComponent<Clone>().command_num = 0;
			clone.transform.position = spawn_point.transform.position;
		}
	}

	void Update()
    {
		if (Input.GetKeyDown(KeyCode.Space)) {
			CreateClone();
		}
		DecrementTimers();
		
	}

	private void DecrementTimers()
	{
		clone_spawn_timer_current -= Time.deltaTime;
		if (clone_spawn_timer_current <= 0)
		{
			SpawnClones();
			clone_spawn_timer_current = clone_spawn_timer;
		}
	}

	private void SpawnClones()
	{
		if (clone_spawn_index < clones.Count)
		{
			clones[clone_spawn_index].SetActive(true);
		}
		else if (clone_spawn_index == clones.Count)
		{
			// With two clones, ticks at 0.5 s and 1.0 s activate them and the tick at 1.5 s spawns
			// the player; later ticks do nothing.
			player = Instantiate(player_prefab, spawn_point.transform.position,Quaternion.identity);
		}
		clone_spawn_index++;
	}

	private void CreateClone()
	{
		// Space does nothing until the player exists, so it is ignored while spawning is
		// staggered.
		if (player == null)
		{
			return;
		}
		GameObject new_clone = Instantiate(clone_prefab, spawn_point.transform.position, Quaternion.identity);
		new_clone.GetComponent<Clone>().actions = player.GetComponent<Player>().actions;
		clones.Add(new_clone);
		Destroy(player);
		StartLevel();
	}
}
