namespace Pritelix.Platform.Toy
{
}
