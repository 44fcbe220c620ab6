namespace Pathfinding { }
