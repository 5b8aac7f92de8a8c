using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared base for the recording player and the replaying clone; both drive movement through
/// Command objects.
/// </summary>
public abstract class Character : MonoBehaviour
{
	public int speed;
	public bool can_jump;
	public Rigidbody2D rb;

	public void Awake()
	{
		rb = GetComponent<Rigidbody2D>();
	}

	public void FixRotation()
	{
		transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// The player appends a Move per physics step here, then a Jump when it jumps, and a clone replays the same list.
	/// </summary>
	public List<Command> actions = new List<Command>();


}
