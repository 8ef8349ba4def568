/*
 * Each Set method reads one of the transform's vector properties, changes one component through
 * Set, and writes the whole vector back. A Vector3 property returns a copy, so assigning one field
 * of it in place would not compile. Each Add method instead adds a vector with only one axis
 * non-zero, or all three for AddPos.
 */
using UnityEngine;

/// <summary>
/// Sets or adds one axis of a transform's world or local position, local scale or euler angles
/// (in degrees). Global, as most callers have no using line for wgUnityTransform.
/// </summary>
public static class wgTransformExtension
{
	/// <summary>
	/// Axis 0 is x and 1 is y; 2 or any other value writes z. Vec is a copy, so the caller must
	/// assign the returned vector to the property.
	/// </summary>
	static Vector3 Set(Vector3 Vec, int Axis, float v)
	{
		if (Axis == 0)
		{
			Vec.x = v;
		}
		else if (Axis == 1)
		{
			Vec.y = v;
		}
		else
		{
			Vec.z = v;
		}
		return Vec;
	}

	public static void SetPosX(this Transform t, float v)
	{
		t.position = Set(t.position, 0, v);
	}

	public static void SetPosY(this Transform t, float v)
	{
		t.position = Set(t.position, 1, v);
	}

	public static void SetPosZ(this Transform t, float v)
	{
		t.position = Set(t.position, 2, v);
	}

	/// <summary>
	/// The offset is in world space, not along the transform's rotated axes: AddPosX(1) on a
	/// transform turned 90 degrees still moves it one unit along world x.
	/// </summary>
	public static void AddPosX(this Transform t, float v)
	{
		t.position += new Vector3(v, 0f, 0f);
	}

	public static void AddPosY(this Transform t, float v)
	{
		t.position += new Vector3(0f, v, 0f);
	}

	public static void AddPosZ(this Transform t, float v)
	{
		t.position += new Vector3(0f, 0f, v);
	}

	public static void AddPos(this Transform t, float x, float y, float z)
	{
		t.position += new Vector3(x, y, z);
	}

	public static void SetLocalPosX(this Transform t, float v)
	{
		t.localPosition = Set(t.localPosition, 0, v);
	}

	public static void SetLocalPosY(this Transform t, float v)
	{
		t.localPosition = Set(t.localPosition, 1, v);
	}

	public static void SetLocalPosZ(this Transform t, float v)
	{
		t.localPosition = Set(t.localPosition, 2, v);
	}

	public static void AddLocalPosX(this Transform t, float v)
	{
		t.localPosition += new Vector3(v, 0f, 0f);
	}

	public static void AddLocalPosY(this Transform t, float v)
	{
		t.localPosition += new Vector3(0f, v, 0f);
	}

	public static void SetLocalSclX(this Transform t, float v)
	{
		t.localScale = Set(t.localScale, 0, v);
	}

	public static void SetLocalSclY(this Transform t, float v)
	{
		t.localScale = Set(t.localScale, 1, v);
	}

	public static void SetLocalSclZ(this Transform t, float v)
	{
		t.localScale = Set(t.localScale, 2, v);
	}

	/// <summary>
	/// The other two angles are written back as Unity reads them from the rotation. These can be a
	/// different but equal set of angles from the ones last assigned; for example, -90 reads back
	/// as 270.
	/// </summary>
	public static void SetLocalEulerAglX(this Transform t, float v)
	{
		t.localEulerAngles = Set(t.localEulerAngles, 0, v);
	}

	public static void SetLocalEulerAglY(this Transform t, float v)
	{
		t.localEulerAngles = Set(t.localEulerAngles, 1, v);
	}

	public static void SetLocalEulerAglZ(this Transform t, float v)
	{
		t.localEulerAngles = Set(t.localEulerAngles, 2, v);
	}

	public static void AddLocalEulerAglX(this Transform t, float v)
	{
		t.localEulerAngles += new Vector3(v, 0f, 0f);
	}

	public static void AddLocalEulerAglY(this Transform t, float v)
	{
		t.localEulerAngles += new Vector3(0f, v, 0f);
	}

	public static void AddLocalEulerAglZ(this Transform t, float v)
	{
		t.localEulerAngles += new Vector3(0f, 0f, v);
	}

	/// <summary>
	/// The angle is in world space; under a rotated parent, Unity works out the local rotation from
	/// it.
	/// </summary>
	public static void SetEulerAglZ(this Transform t, float v)
	{
		t.eulerAngles = Set(t.eulerAngles, 2, v);
	}
}
