/*
 * While active it moves toward target_destination at speed units per second, and otherwise back to
 * where it started.
 */
using UnityEngine;

public class MovingPlatform : Interactive
{
	Vector3 start_destination;
	public Vector3 target_destination;

	public int speed;


	void Start()
	{
		// The start position is captured once, before any activation.
		start_destination = transform.position;
	}

	public override void Interact(bool active)
	{
		base.Interact(active);
    }

	private void Update()
	{
		
		if (active)
		{
			
			// Within 0.05 units it counts as arrived and stops moving.
			if (Vector3.Distance(target_destination, transform.position) > 0.05)
			{
				transform.Translate((target_destination - transform.position).normalized * speed * Time.deltaTime);
			}
		}
		else
		{
			if (Vector3.Distance(start_destination, transform.position) > 0.05)
			{
				transform.Translate((start_destination - transform.position).normalized * speed * Time.deltaTime);
			}
		}
	}
}
