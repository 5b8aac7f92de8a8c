/*
 * Replays recorded commands on itself, one per physics tick.
 */
using UnityEngine;

public class Clone : Character
{
	public int command_num;

	private void FixedUpdate()
	{
		FixRotation();
		DoCommands();
	}


	private void DoCommands()
	{
		if (command_num < actions.Count) {
			var action = actions[command_num];
			action.unit = this;	
			action.Execute();
		}
		command_num++;
		
		// A Jump recorded in the same step as a Move also runs in this tick.
		if (command_num < actions.Count && actions[command_num] is Jump)
		{
			DoCommands();
		}
	}
}
