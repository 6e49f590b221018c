using UnityEngine;

/// <summary>
/// Sorts the field's objects by height and gives each its z.
/// </summary>
public class ZOrderManager : Module
{
	// z by object number: pigs 0-9, friends 30 and up, the meal table 74.
	public float[] _z_pos = new float[75];

	public void SortList()
	{
		// TODO J5
	}

	public void DecideZOrder()
	{
		// TODO J5
	}
}
