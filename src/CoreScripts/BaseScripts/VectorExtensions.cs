/*
 * Extension helpers that return a copy of a Vector3 or Vector2 with one coordinate replaced and
 * the others kept.
 */
using UnityEngine;

namespace CoreScripts.BaseScripts
{
    public static class VectorExtensions
    {
        public static Vector3 SetZ(this Vector3 vector, float z) => new Vector3(vector.x, vector.y, z);

        public static Vector2 SetY(this Vector2 vector, float y) => new Vector2(vector.x, y);
    }
}
