/*
 * Declares an empty ScriptableObject type with no fields or methods.
 */
using UnityEngine;
namespace cs
{
    public class AssetUpdateInfo : ScriptableObject
    {
	
    }
}
