/*
 * Command that launches its unit upward by setting its velocity to (0, 9).
 */
using UnityEngine;

public class Jump : Command
{
	int jump_height;
    public Jump(Character unit) : base(unit)
    {
		jump_height = 9;
	}

    public override void Execute()
    {
        unit.rb.velocity = Vector2.up * jump_height;
	}
}
