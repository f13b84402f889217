namespace ELTADOR_MadMath
{
    public static class MadMath
    {
        /// <summary>
        /// Distance between two points in the plane; Vector3 arguments convert and lose their z.
        /// </summary>
        public static float DistBetweenDots(UnityEngine.Vector2 a, UnityEngine.Vector2 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y;
            return (float)System.Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
