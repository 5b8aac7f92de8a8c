/*
 * Shifts its unit sideways by direction × speed × step time: 1 × 5 × 0.02 s = 0.1 units.
 */
using UnityEngine;

public class Move : Command
{
	int direction;
    public Move(Character unit, int direction) : base(unit)
    {
		this.direction = direction;
	}

    public override void Execute()
    {

		unit.transform.Translate(new Vector3(direction * unit.speed * Time.deltaTime, 0, 0));
	}
}
