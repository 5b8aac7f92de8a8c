/*
 * Stores on/off state; subclasses call base first, then react to active.
 */
using UnityEngine;

public class Interactive : MonoBehaviour
{
	public bool active = false;
    public virtual void Interact(bool active)
    {
		this.active = active;
    }
}
