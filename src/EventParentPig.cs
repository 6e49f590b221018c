using UnityEngine;

/// <summary>
/// The parent pig of the scene ("ParentPig").
/// </summary>
public class EventParentPig : ParentPig
{
}
