/*
 * Player-controlled character that records each physics step's Move, plus any Jump, into actions
 * as it executes them, so a clone can replay the run.
 */
using UnityEngine;

public class Player : Character
{
	InputHandler input = new InputHandler();

	#region Update
	private void FixedUpdate()
	{
		Move();
		CheckJump();
		FixRotation();
	}

	private void Move()
	{
		// A Move is recorded even with no key held, which keeps one entry per step for replay
		// timing.
		Command move = new Move(this, input.GetMove());
		actions.Add(move);
		move.Execute();
	}

	private void CheckJump()
	{
		// Up is read as held, so each grounded step with Up down records another Jump.
		if (input.GetJump(can_jump))
		{
			Command jump = new Jump(this);
			actions.Add(jump);
			jump.Execute();
		} 
	}
#endregion

	#region Collisions
	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.transform.tag == "Ground" || collision.transform.tag == "Clone")
		{
			if (collision.transform.position.y < transform.position.y)
			{
				can_jump = true;
			}
		}
		
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.transform.tag == "Ground" || collision.transform.tag == "Clone")
		{
			can_jump = false;
		}
		
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
		if (collision.transform.tag == "Ground" || collision.transform.tag == "Clone")
		{
			if (collision.transform.position.y < transform.position.y)
			{
				// Stay sets can_jump again after another contact's exit has cleared it.
				can_jump = true;
			}
		}
			

	}
	#endregion
}
