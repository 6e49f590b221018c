// Imported by LittlePig.3.cs; holds no type.
namespace ExEventNamespace {}
