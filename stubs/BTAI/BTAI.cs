// Stand-in for BTAI (an asset-store behaviour-tree library): the game only names its namespace, so this file only
// declares it.
namespace BTAI
{
    internal static class BT
    {
    }
}
