using UnityEngine;

/// <summary>
/// A present box on the field; a piglet may step into it.
/// </summary>
public class PresentBox : ExObject
{
}
