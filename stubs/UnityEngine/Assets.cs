// Stand-in for the game engine's asset bundles (UnityEngine.AssetBundle): only the members the game calls.
//
// Asset file format: one JSON object, { "<asset name>": <asset>, ... }.
// - A ScriptableObject (or other Object) asset is an object of its serialized fields by name: public
//   fields and [SerializeField] private ones, inherited ones included (public settable properties too).
//   Each value is read by System.Text.Json into the member's type (public fields included, enums as
//   numbers), so nested [Serializable] classes, lists and arrays work.
// - A GameObject (prefab) asset is { "components": [ { "type": "<type full name>", "<member>": <value>, ... } ] }.
//   Loading makes a new GameObject named after the asset's file name without extension, adds each
//   component type (found by full name in the loaded assemblies) and sets its members as above.
//   A "UnityEngine.Transform" entry sets members of the object's own transform (position, localScale).
// As in the engine, a bundle can't be loaded while another of the same name is loaded (LoadFromFile
// gives null) until that one is unloaded. Its name is its path below the streaming assets or the
// persistent data folder, so an updated copy has the name of the shipped file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly JsonSerializerOptions ms_options = new JsonSerializerOptions { IncludeFields = true };
        static readonly Dictionary<string, Type> ms_dictTypes = new Dictionary<string, Type>();
        static readonly HashSet<string> ms_setLoaded = new HashSet<string>();
        Dictionary<string, JsonElement> m_dictAssets;

        // Null when the file is missing or not a JSON object.
        public static AssetBundle LoadFromFile(string a_strPath)
        {
            if (!File.Exists(a_strPath))
            {
                return null;
            }
            string strBundleName = _BundleName(a_strPath);
            if (ms_setLoaded.Contains(strBundleName))
            {
                Debug.LogError("AssetBundle: " + a_strPath + " can't be loaded, another bundle named " + strBundleName + " is loaded");
                return null;
            }
            try
            {
                var dictAssets = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(a_strPath));
                if (dictAssets == null)
                {
                    return null;
                }
                ms_setLoaded.Add(strBundleName);
                return new AssetBundle { m_dictAssets = dictAssets, name = strBundleName };
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public T LoadAsset<T>(string a_strName) where T : Object => LoadAsset(a_strName, typeof(T)) as T;

        public Object LoadAsset(string a_strName, Type a_type)
        {
            if (m_dictAssets == null || !m_dictAssets.TryGetValue(a_strName, out JsonElement asset) || asset.ValueKind != JsonValueKind.Object)
            {
                return null;
            }
            string strName = Path.GetFileNameWithoutExtension(a_strName);
            if (asset.TryGetProperty("components", out JsonElement components) && a_type.IsAssignableFrom(typeof(GameObject)))
            {
                return _Instantiate(strName, components);
            }
            if (!typeof(Object).IsAssignableFrom(a_type) || a_type.IsAbstract)
            {
                return null;
            }
            Object obj = (Object)Activator.CreateInstance(a_type, true);
            obj.name = strName;
            _Fill(obj, asset);
            return obj;
        }

        public void Unload(bool a_bUnloadAllLoadedObjects)
        {
            if (m_dictAssets != null)
            {
                ms_setLoaded.Remove(name);
            }
            m_dictAssets = null;
        }

        static string _BundleName(string a_strPath)
        {
            string strFull = Path.GetFullPath(a_strPath);
            foreach (string strRoot in new[] { Application.streamingAssetsPath, Application.persistentDataPath })
            {
                string strRelative = Path.GetRelativePath(Path.GetFullPath(strRoot), strFull);
                if (!strRelative.StartsWith("..") && !Path.IsPathRooted(strRelative))
                {
                    return strRelative;
                }
            }
            return strFull;
        }

        static GameObject _Instantiate(string a_strName, JsonElement a_components)
        {
            GameObject obj = new GameObject(a_strName);
            foreach (JsonElement entry in a_components.EnumerateArray())
            {
                string strType = entry.TryGetProperty("type", out JsonElement type) ? type.GetString() : null;
                Type compType = _FindType(strType);
                if (compType == null || !typeof(Component).IsAssignableFrom(compType))
                {
                    Debug.LogError("AssetBundle: unknown component type " + strType + " in " + a_strName);
                    continue;
                }
                _Fill(obj.AddComponent(compType), entry);
            }
            return obj;
        }

        static Type _FindType(string a_strFullName)
        {
            if (string.IsNullOrEmpty(a_strFullName))
            {
                return null;
            }
            if (!ms_dictTypes.TryGetValue(a_strFullName, out Type found))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    found = assembly.GetType(a_strFullName);
                    if (found != null)
                    {
                        ms_dictTypes[a_strFullName] = found;
                        break;
                    }
                }
            }
            return found;
        }

        static void _Fill(object a_target, JsonElement a_values)
        {
            foreach (JsonProperty prop in a_values.EnumerateObject())
            {
                if (prop.Name == "type" && a_target is Component)
                {
                    continue;
                }
                try
                {
                    if (!_SetMember(a_target, prop))
                    {
                        Debug.LogWarning("AssetBundle: " + a_target.GetType().FullName + " has no serialized member " + prop.Name);
                    }
                }
                catch (JsonException e)
                {
                    Debug.LogError("AssetBundle: bad value for " + a_target.GetType().FullName + "." + prop.Name + ": " + e.Message);
                }
            }
        }

        static bool _SetMember(object a_target, JsonProperty a_prop)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = a_target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(a_prop.Name, flags);
                if (field != null && !field.IsStatic && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    field.SetValue(a_target, a_prop.Value.Deserialize(field.FieldType, ms_options));
                    return true;
                }
                PropertyInfo property = type.GetProperty(a_prop.Name, flags);
                if (property != null && property.SetMethod != null && property.SetMethod.IsPublic)
                {
                    property.SetValue(a_target, a_prop.Value.Deserialize(property.PropertyType, ms_options));
                    return true;
                }
            }
            return false;
        }
    }
}
