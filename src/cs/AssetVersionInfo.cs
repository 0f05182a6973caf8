/*
 * A serialized version record loaded from a version bundle by bundlePath and filePath. It holds
 * the version it describes, an older version pair, and a list of asset names, each with how that
 * asset changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace cs
{
	public class AssetVersionInfo : ScriptableObject 
	{
		//---------------------------------------------------------------------
		public enum EUpdateType
		{
			/// <summary>
			/// AssetUpdate downloads an asset on Modify or New and removes the cached file on
			/// Delete; Invalid entries are only counted.
			/// </summary>
			Invalid = -1,
			Modify = 0,
			New,
			Delete
		}

		[System.Serializable]
		public class UpdateInfo
		{
			//--------------
			//资源名字
			public string name;
			//更新方式
			public EUpdateType eUpdateType;
		}

		//---------------------------------------------------------------------
		//这个版本信息所在的场景的主版本
		public int mainVersion;
		//这个版本信息所在的场景的子版本
		public int subVersion;

		//这个版本信息的更新信息旧的主版本
		public int oldMainVersion;
		//这个版本信息的更新信息旧的子版本
		public int oldSubVersion;

		//给个版本信息对应的资源更新信息
		public List<UpdateInfo> arrInfos = new List<UpdateInfo>();

		public static string bundlePath = "version" + Utility.bundleNameSuffix;
		public static string filePath = "Assets/Version.asset";
		//---------------------------------------------------------------------
		public void Add(string a_strName, EUpdateType a_type)
		{
			UpdateInfo updateInfo = new UpdateInfo();
			updateInfo.name = a_strName;
			updateInfo.eUpdateType = a_type;
			// Appends without checking whether the name is already listed.
			arrInfos.Add(updateInfo);
		}
        public AssetVersionInfo()
        {
            
        }
	}
}
