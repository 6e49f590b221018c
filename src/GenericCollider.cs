using UnityEngine;

/// <summary>
/// A collider of a creature, pointing back at its creature.
/// </summary>
public class GenericCollider : Module
{
	public GenericTarget _gt = null;
}
