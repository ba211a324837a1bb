// Stand-in for the Unity engine (not the real engine): Rect, of which only the size is kept (used for sprites).
namespace UnityEngine
{
    public struct Rect
    {
        public float width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
