// Stand-in for the A* Pathfinding plug-in: the scripts only import its namespace, which needs one type to exist
namespace Pathfinding { internal static class Placeholder { } }
