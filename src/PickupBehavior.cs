/*
 * Base for power-up effects Pickup attaches to the player and triggers.
 */
using UnityEngine;

public abstract class PickupBehavior : MonoBehaviour {

	public abstract void ApplyEffect();
}
