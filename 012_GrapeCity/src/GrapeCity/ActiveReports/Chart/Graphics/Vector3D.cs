/*
 * An immutable vector of three floats for the plot's space. It has unit vectors for each axis,
 * addition, subtraction, negation, scaling and a dot product, and each operator returns a new
 * value.
 */
namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A point or direction of the plot's space: X right, Y up, Z into the depth.
	/// </summary>
	internal struct Vector3D
	{
		public static readonly Vector3D OrtX = new Vector3D(1f, 0f, 0f);

		public static readonly Vector3D OrtY = new Vector3D(0f, 1f, 0f);

		public static readonly Vector3D OrtZ = new Vector3D(0f, 0f, 1f);

		public readonly float X;

		public readonly float Y;

		public readonly float Z;

		public Vector3D(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

		public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

		public static Vector3D operator -(Vector3D a) => new Vector3D(-a.X, -a.Y, -a.Z);

		/// <summary>
		/// Scales every component, e.g. (1, 2, 3) * 2 gives (2, 4, 6).
		/// </summary>
		public static Vector3D operator *(Vector3D a, float k) => new Vector3D(a.X * k, a.Y * k, a.Z * k);

		/// <summary>
		/// Sum of the componentwise products: OrtX.Dot(OrtY) is 0 and OrtX.Dot(OrtX) is 1.
		/// </summary>
		public float Dot(Vector3D other) => X * other.X + Y * other.Y + Z * other.Z;
	}
}
