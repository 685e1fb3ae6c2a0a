using UnityEngine;

namespace Core.Util
{
    public static class Utils
    {
        public static void SetActiveObject(GameObject obj, bool active)
        {
            if (obj != null)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// The y at x on the line through a and b.
        /// </summary>
        public static float GetYInVectorIntoTwoPoint(Vector3 a, Vector3 b, float x)
        {
            return a.y + (b.y - a.y) * (x - a.x) / (b.x - a.x);
        }
    }
}
