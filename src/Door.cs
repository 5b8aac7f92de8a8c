/*
 * Slides up by its own height when activated and back down by the same amount when deactivated.
 */
using UnityEngine;

public class Door : Interactive
{
    public override void Interact(bool active)
    {
        base.Interact(active);

		if (this.active)
		{
			transform.Translate(new Vector3(0, transform.localScale.y));
		}
        else
        {
			transform.Translate(new Vector3(0, -transform.localScale.y));
		}
	}
}
