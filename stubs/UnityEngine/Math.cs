// A stand-in for the Unity engine: the vectors, rotations, colours and random numbers the scripts use.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		Numerics.Quaternion Unit => Numerics.Quaternion.Normalize(new(x, y, z, w));

		static Quaternion From(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		// Faces along forward with y up: a turn about y, then a tilt about x.
		public static Quaternion LookRotation(Vector3 forward) => From(Numerics.Quaternion.CreateFromYawPitchRoll(
			MathF.Atan2(forward.x, forward.z), -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)), 0));

		// Both ends are normalized first, so the scripts' zeroed x and z still give a unit rotation.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
			From(Numerics.Quaternion.Normalize(Numerics.Quaternion.Slerp(a.Unit, b.Unit, Math.Clamp(t, 0, 1))));

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 turned = Numerics.Vector3.Transform(new(point.x, point.y, point.z), rotation.Unit);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);

		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static readonly System.Random random = new();

		// The top is excluded.
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}
}
