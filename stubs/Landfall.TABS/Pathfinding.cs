// Stand-in for the game's path-finding library (Pathfinding): a recast graph's settings and a
// scan that records the graph it scanned. Plain: no navigation mesh is built.
using System;
using UnityEngine;

namespace Pathfinding
{
    public class RecastGraph
    {
        public float minRegionSize;
        public float characterRadius;
        public float cellSize;
        public Vector3 forcedBoundsSize;
    }

    public class AstarData
    {
        public RecastGraph recastGraph;
        public void AddGraph(Type type) => recastGraph = (RecastGraph)Activator.CreateInstance(type);
    }

    public class AstarPath : MonoBehaviour
    {
        [NonSerialized] public AstarData data = new AstarData();
        public RecastGraph scannedGraph;
        public void Scan() => scannedGraph = data.recastGraph;
    }
}
