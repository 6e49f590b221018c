// Imported by LittlePig.Collision.cs; holds no type.
namespace ExEventNamespace {}
