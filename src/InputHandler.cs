/*
 * Reads the arrow keys as a horizontal direction and a jump request.
 */
using UnityEngine;

public class InputHandler
{
	public int GetMove()
	{
		// Left wins when both arrows are held.
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			return -1;
		}
		else if (Input.GetKey(KeyCode.RightArrow))
		{
			return 1;
		}
		return 0;
    }

    public bool GetJump(bool can_jump)
    {
       
		if (can_jump && Input.GetKey(KeyCode.UpArrow))
		{
	        return true;
        }
		return false;
    }
}
