// Stands in for prime31's P31RestKit namespace, which the game only names in a `using`.
namespace P31RestKit
{
	// A namespace needs a type to exist.
	internal class Placeholder
	{
	}
}
