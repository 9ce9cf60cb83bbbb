// Stand-in for UnityEngine's Vector3.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        /// <summary>
        /// Prints the components unrounded, whereas Unity rounds them to a fixed number of
        /// decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }
}
