/// <summary>
/// A penguin: a friend that behaves as Chick does (the rabbits build on it).
/// </summary>
public class Penguin : Chick
{
}
