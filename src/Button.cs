/*
 * Acts as a pressure switch: while anything overlaps its trigger it stays active and green,
 * otherwise red, and it passes each change on to the Interactive on connection.
 */
using UnityEngine;

public class Button : Interactive
{
	public GameObject connection;
	int holders;
    public override void Interact(bool active)
    {
        base.Interact(active);

		if (this.active)
		{
			GetComponent<SpriteRenderer>().color = Color.green;
		}
		else
		{
			GetComponent<SpriteRenderer>().color = Color.red;
		}
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
		// holders counts overlapping colliders, so only the first arrival switches the button on.
		if (holders++ > 0)
		{
			return;
		}
        Interact(true);
		connection.GetComponent<Interactive>().Interact(true);
    }

	public void OnTriggerExit2D(Collider2D collision)
	{
		if (--holders > 0)
		{
			return;
		}
		Interact(false);
		connection.GetComponent<Interactive>().Interact(false);
	}
}
