// The project's namespace Script, named by a using directive in AMTargetPosition. Nothing of it is
// used there, so it holds nothing here.
namespace Script
{
}
