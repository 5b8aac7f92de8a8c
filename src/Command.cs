/*
 * Base for replayable actions; unit is the character the action moves.
 */
using UnityEngine;

public abstract class Command
{
	public Character unit;

	public Command(Character unit)
	{
		this.unit = unit;
	}

	public abstract void Execute();
}
