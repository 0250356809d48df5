// Stand-in for the paint-splat renderer: it only keeps the splat positions and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace SplatterSystem
{
    public class MeshSplatterManager : MonoBehaviour
    {
        public List<Vector3> splats = new List<Vector3>();

        public void Spawn(Vector3 position) { splats.Add(position); }

        public void Clear() { splats.Clear(); }
    }
}
