/// <summary>
/// A button of the status tab: a character, a level or a node of the friendship tree.
/// </summary>
public class StatusButton : Table
{
}
