/*
 * Fixed-point integer 3D vector, separate from UnityEngine.Vector3Int. Each component holds a
 * value scaled by cs.Utility.intRate, so one is (intRate, intRate, intRate) and both
 * multiplications divide the product back down by intRate. ToVector3 and FromVector3 convert
 * through Utility.floatRate, while the UnityEngine.Vector3Int conversions copy raw components
 * unchanged.
 */
using UnityEngine;


public struct Vector3Int
{
	public int x;
	public int y;
	public int z;
	
	static public Vector3Int zero { get { return new Vector3Int(0, 0, 0);} }
    static public Vector3Int one { get { return new Vector3Int(cs.Utility.intRate, cs.Utility.intRate, cs.Utility.intRate); } }

    public Vector3Int(int a_nX, int a_nY, int a_nZ)
	{
        x = a_nX;
        y = a_nY;
        z = a_nZ;
	}

    public Vector3Int(Vector3Int a_copy)
    {
        x = a_copy.x;
        y = a_copy.y;
        z = a_copy.z;
    }

    public Vector3Int(UnityEngine.Vector3Int a_copy)
    {
        x = a_copy.x;
        y = a_copy.y;
        z = a_copy.z;
    }

	public int Square()
	{
		// Squared length in scaled units, summed in int, so it wraps past int.MaxValue; with three
		// equal components that happens at about 26,754 each.
		return x * x + y * y + z * z;
	}
	
	public Vector3Int GetSign()
	{
        // Each component becomes +intRate, 0 or -intRate, the fixed-point forms of 1, 0 and -1.
        int nPositive = cs.Utility.intRate;
        int nNegative = -cs.Utility.intRate;
		return new Vector3Int(x > 0 ? nPositive : (x == 0 ? 0 : nNegative), y > 0 ? nPositive : (y == 0 ? 0 : nNegative), z > 0 ? nPositive : (z == 0 ? 0 : nNegative));
	}

    public static Vector3Int operator+(Vector3Int a_left, Vector3Int a_right)
	{
        Vector3Int nVector = new Vector3Int(a_left);

        nVector.x += a_right.x;
        nVector.y += a_right.y;
        nVector.z += a_right.z;

        return nVector;
	}
	
	public static Vector3Int operator-(Vector3Int a_left, Vector3Int a_right)
	{

        Vector3Int nVector = new Vector3Int(a_left);

        nVector.x -= a_right.x;
        nVector.y -= a_right.y;
        nVector.z -= a_right.z;

        return nVector;
	}
	
	public static Vector3Int operator*(Vector3Int a_left, Vector3Int a_right)
	{
		// Dividing by intRate keeps the scale. The product is formed in long, and the division
		// truncates toward zero.
		return new Vector3Int((int)((long)a_left.x * a_right.x/cs.Utility.intRate), (int)((long)a_left.y * a_right.y/cs.Utility.intRate), (int)((long)a_left.z * a_right.z/cs.Utility.intRate));
	}
	
	/// <summary>
	/// The scalar is fixed-point too: 2·intRate times 3·intRate gives 6·intRate, and the long
	/// product keeps the intermediate value from overflowing.
	/// </summary>
	public static Vector3Int operator*(Vector3Int a_left, int a_right)
	{
        Vector3Int nVector = new Vector3Int(a_left);
        nVector.x = (int)((long)nVector.x * a_right/cs.Utility.intRate);
        nVector.y = (int)((long)nVector.y * a_right/cs.Utility.intRate);
        nVector.z = (int)((long)nVector.z * a_right/cs.Utility.intRate);

        return nVector;
	}
	
	public static bool operator==(Vector3Int a_left, Vector3Int a_right)
	{
		return a_left.x == a_right.x && a_left.y == a_right.y && a_left.z == a_right.z;
	}
	
	public static bool operator!=(Vector3Int a_left, Vector3Int a_right)
	{
		return a_left.x != a_right.x || a_left.y != a_right.y || a_left.z != a_right.z;
	}
	
	public Vector3 ToVector3()
	{
		return new Vector3(x/cs.Utility.floatRate, y/cs.Utility.floatRate, z/cs.Utility.floatRate);
	}
	
	public override bool Equals(object obj)
	{
		// ValueType.Equals compares the field values, which matches operator==.
		return base.Equals(obj);
	}
	
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	public static Vector3Int FromVector3(Vector3 a_pos)
	{
        // The cast truncates toward zero, so any fraction below one scaled unit is lost.
        return new Vector3Int((int)(a_pos.x * cs.Utility.floatRate), (int)(a_pos.y * cs.Utility.floatRate), (int)(a_pos.z * cs.Utility.floatRate));
    }

    [LuaInterface.NoToLua]
    public UnityEngine.Vector3Int ToUnityVector3Int()
    {
        // Components are copied raw, with no scaling.
        return new UnityEngine.Vector3Int(x, y, z);
    }
}
