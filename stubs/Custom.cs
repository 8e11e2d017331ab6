// Stand-in for the game's helper library (RWCustom): not the real library. Plain maths written
// from what the plug-in asks of each helper. Angles are degrees, 0 pointing up, clockwise.
using System;
using System.Globalization;
using UnityEngine;

namespace RWCustom
{
    public struct IntVector2
    {
        public int x, y;
        public IntVector2(int x, int y) { this.x = x; this.y = y; }
        public static bool operator ==(IntVector2 a, IntVector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(IntVector2 a, IntVector2 b) => !(a == b);
        public override bool Equals(object o) => o is IntVector2 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y);
    }

    public static class Custom
    {
        /// <summary>The game folder the host was started in.</summary>
        public static string rootFolder = ".";
        public static string RootFolderDirectory() => rootFolder;

        public static Vector2 DegToVec(float deg) => new Vector2(Mathf.Sin(deg * MathF.PI / 180f), Mathf.Cos(deg * MathF.PI / 180f));
        public static float AimFromOneVectorToAnother(Vector2 from, Vector2 to) => MathF.Atan2(to.x - from.x, to.y - from.y) * 180f / MathF.PI;
        public static Vector2 DirVec(Vector2 from, Vector2 to) => (to - from).normalized;
        public static Vector2 PerpendicularVector(Vector2 v) => new Vector2(-v.y, v.x).normalized;
        public static Vector2 RNV() => DegToVec(UnityEngine.Random.value * 360f);
        public static bool DistLess(Vector2 a, Vector2 b, float dist) => (a - b).magnitude < dist;
        public static bool DistLess(WorldCoordinate a, WorldCoordinate b, float dist) => WorldCoordFloatDist(a, b) < dist;
        public static int IntClamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static int ManhattanDistance(WorldCoordinate a, WorldCoordinate b) => Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y);

        // Tiles apart in the same room; another room counts as out of reach.
        public static float WorldCoordFloatDist(WorldCoordinate a, WorldCoordinate b) => a.room == b.room ? new Vector2(a.x - b.x, a.y - b.y).magnitude : float.MaxValue;

        public static Vector2 MoveTowards(Vector2 from, Vector2 to, float maxStep)
        {
            Vector2 d = to - from;
            return d.magnitude <= maxStep ? to : from + d.normalized * maxStep;
        }

        public static Vector2 ClosestPointOnLine(Vector2 a, Vector2 b, Vector2 p)
        {
            Vector2 ab = b - a;
            float len = Vector2.Dot(ab, ab);
            return len == 0f ? a : a + ab * (Vector2.Dot(p - a, ab) / len);
        }

        // Signed: positive on the left of the line from a to b.
        public static float DistanceToLine(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = ab.magnitude;
            return len == 0f ? (p - a).magnitude : ((ab.x) * (p.y - a.y) - (ab.y) * (p.x - a.x)) / len;
        }

        // The fraction of the move (vx, vy) at which circle 1 first touches circle 2, or -1.
        public static float CirclesCollisionTime(float x1, float y1, float x2, float y2, float vx, float vy, float r1, float r2)
        {
            float dx = x1 - x2, dy = y1 - y2, r = r1 + r2;
            float a = vx * vx + vy * vy, b = 2f * (dx * vx + dy * vy), c = dx * dx + dy * dy - r * r;
            float disc = b * b - 4f * a * c;
            if (a == 0f || disc < 0f) return -1f;
            return (-b - MathF.Sqrt(disc)) / (2f * a);
        }

        // An S shaped map of 0..1 onto 0..1 through (0.5, 0.5); a smaller k keeps values nearer the ends.
        public static float SCurve(float x, float k)
        {
            x = Mathf.Clamp01(x);
            return x < 0.5f ? 0.5f * Mathf.Pow(2f * x, 1f / Mathf.Max(k, 0.01f)) : 1f - 0.5f * Mathf.Pow(2f * (1f - x), 1f / Mathf.Max(k, 0.01f));
        }

        public static Color HSL2RGB(float h, float s, float l)
        {
            float q = l < 0.5f ? l * (1f + s) : l + s - l * s, p = 2f * l - q;
            return new Color(Hue(p, q, h + 1f / 3f), Hue(p, q, h), Hue(p, q, h - 1f / 3f));
        }

        private static float Hue(float p, float q, float t)
        {
            if (t < 0f) t += 1f;
            if (t > 1f) t -= 1f;
            if (t < 1f / 6f) return p + (q - p) * 6f * t;
            if (t < 0.5f) return q;
            if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
            return p;
        }

        public static Color hexToColor(string hex)
        {
            int v = int.Parse(hex.TrimStart('#').Substring(0, 6), NumberStyles.HexNumber);
            return new Color(((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f);
        }

        public static string colorToHex(Color c) => $"{To255(c.r):X2}{To255(c.g):X2}{To255(c.b):X2}";
        private static int To255(float f) => (int)MathF.Round(Mathf.Clamp01(f) * 255f);
    }
}
