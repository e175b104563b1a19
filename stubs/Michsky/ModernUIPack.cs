// Stand-in for Michsky's Modern UI Pack (an asset-store UI library): the game only names its namespace, so this
// file only declares it.
namespace Michsky.UI.ModernUIPack
{
    internal static class ModernUIPack
    {
    }
}
