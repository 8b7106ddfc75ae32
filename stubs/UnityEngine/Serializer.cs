// Engine stand-in: Unity's serializer in small. It builds a scene from its description
// (Scenes/<name>.json), copies objects for Instantiate, and leaves no serialized string, array,
// list or serializable class null. A reference field that a description leaves out gets a blank
// placeholder.
//
// A scene description: {"objects": [ {"name": "Panel", "active": false, "tag": "T",
//   "position": [x, y, z], "scale": [x, y, z],
//   "components": [ {"type": "Loading", "sceneName": "SelectionScreen", "fill": "Fill"} ],
//   "children": [ ... ] } ]}
// A reference is written as the name (or path a/b) of another object of the scene. A component
// with a field named type gives it as a second "type", after the one that names the component.
// {"prefab": "Name"} stands for the object described in Scenes/Prefabs/Name.json, as a prefab
// instance does in a Unity scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // ---- scene descriptions -------------------------------------------------------------------

        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        internal static List<GameObject> LoadScene(string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json, Options);
            List<GameObject> created = new List<GameObject>();
            List<(Component, JsonElement)> pending = new List<(Component, JsonElement)>();
            List<GameObject> roots = new List<GameObject>();
            foreach (JsonElement e in doc.RootElement.GetProperty("objects").EnumerateArray())
                roots.Add(Create(e, null, created, pending));
            foreach ((Component c, JsonElement e) in pending)
            {
                bool named = false;   // the first "type" names the component; a second one is its field "type"
                foreach (JsonProperty p in e.EnumerateObject())
                    if (p.Name == "type" && !named) named = true; else Assign(c, p.Name, p.Value, created);
                if (c is MonoBehaviour) Placeholders(c, c.gameObject.name, c.gameObject);
            }
            return roots;
        }

        static GameObject Create(JsonElement e, Transform parent, List<GameObject> created, List<(Component, JsonElement)> pending)
        {
            if (e.TryGetProperty("prefab", out JsonElement prefab))
            {
                string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Scenes", "Prefabs", prefab.GetString() + ".json");
                e = JsonDocument.Parse(System.IO.File.ReadAllText(file), Options).RootElement;
            }
            GameObject go = new GameObject(e.GetProperty("name").GetString());
            go.activeSelfFlag = !e.TryGetProperty("active", out JsonElement a) || a.GetBoolean();
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("position", out JsonElement pos)) go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), created);
            if (e.TryGetProperty("scale", out JsonElement scale)) go.transform.localScale = (Vector3)Convert(scale, typeof(Vector3), created);
            go.transform.SetParentLocal(parent);
            created.Add(go);
            if (e.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    Type type = FindType(ce.EnumerateObject().First(p => p.Name == "type").Value.GetString());
                    pending.Add((AddRaw(go, type), ce));
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray()) Create(ch, go.transform, created, pending);
            return go;
        }

        static Component AddRaw(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(go);
            FillEmpty(c);
            go.components.Add(c);
            return c;
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out Type cached)) return cached;
            Type found = null;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => t.FullName == name && typeof(Component).IsAssignableFrom(t))
                    ?? types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            if (found == null) throw new InvalidOperationException("No component type " + name);
            return typeCache[name] = found;
        }

        static void Assign(object target, string key, JsonElement value, List<GameObject> created)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(key, InstanceFields);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, created)); return; }
                PropertyInfo p = t.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, created)); return; }
            }
            Debug.LogWarning("Scene description: " + target.GetType().Name + " has no field " + key);
        }

        static object Convert(JsonElement v, Type t, List<GameObject> created)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color))
            {
                float[] n = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
                float Get(int i, float d) { return i < n.Length ? n[i] : d; }
                if (t == typeof(Vector2)) return new Vector2(Get(0, 0), Get(1, 0));
                if (t == typeof(Vector3)) return new Vector3(Get(0, 0), Get(1, 0), Get(2, 0));
                return new Color(Get(0, 1), Get(1, 1), Get(2, 1), Get(3, 1));
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t, created);
            if (t.IsArray)
            {
                Type el = t.GetElementType();
                object[] items = v.EnumerateArray().Select(x => Convert(x, el, created)).ToArray();
                Array arr = Array.CreateInstance(el, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], created));
                return list;
            }
            object obj = Activator.CreateInstance(t, true);
            FillEmpty(obj);
            foreach (JsonProperty p in v.EnumerateObject()) Assign(obj, p.Name, p.Value, created);
            return obj;
        }

        /// <summary>
        /// A reference whose type is neither GameObject nor a component does not point to an
        /// existing asset, as it would in Unity. It gets a new blank asset named by the string.
        /// Only objects and components are looked up among the scene's objects.
        /// </summary>
        static Object Reference(string name, Type t, List<GameObject> created)
        {
            if (typeof(GameObject) != t && !typeof(Component).IsAssignableFrom(t))
            {
                Object asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            GameObject go = created.FirstOrDefault(o => Engine.PathOf(o) == name)
                ?? created.FirstOrDefault(o => o.name == name) ?? Engine.Find(name);
            if (go == null) throw new InvalidOperationException("Scene description: no object " + name);
            if (t == typeof(GameObject)) return go;
            Component c = go.GetComponent(t);
            if (c == null && Engine.IsBuiltIn(t)) c = AddRaw(go, t);
            return c;
        }

        /// <summary>Gives each reference field left out a blank placeholder, as missing art is.</summary>
        static void Placeholders(object target, string owner, GameObject ownerObject, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                Type t = f.FieldType;
                if (value == null && typeof(Object).IsAssignableFrom(t))
                {
                    Object blank = Blank(t, owner + "." + f.Name);
                    GameObject blankObject = blank as GameObject ?? (blank as Component)?.gameObject;
                    if (blankObject != null) blankObject.placeholderOwner = ownerObject;
                    if (blank != null) f.SetValue(target, blank);
                }
                else if (value != null && !typeof(Object).IsAssignableFrom(t) && IsSerializableClass(t))
                    Placeholders(value, owner + "." + f.Name, ownerObject, depth + 1);
                else if (value is IList list && !(value is string))
                {
                    Type el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    if (!IsSerializableClass(el)) continue;
                    foreach (object item in list) if (item != null) Placeholders(item, owner + "." + f.Name, ownerObject, depth + 1);
                }
            }
        }

        internal static Object Blank(Type t, string name)
        {
            if (t == typeof(GameObject) || Engine.IsBuiltIn(t))
            {
                GameObject go = new GameObject(name) { placeholder = true };
                return t == typeof(GameObject) ? go : (Object)go.GetComponent(t);
            }
            if (typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }

        // ---- Unity's rules for serialized fields --------------------------------------------------

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }

        static bool IsSerializableElement(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == typeof(Object).Assembly) || IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !t.IsEnum
                && t != typeof(string) && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly
                && !typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>Strings, arrays, lists and serializable classes left out are empty, not null.</summary>
        internal static void FillEmpty(object target, int depth = 0)
        {
            // Nested serializable classes stop being filled past depth 7 here, while Unity's
            // serializer goes down to a depth of 10.
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.FieldType.IsValueType) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object inner = Activator.CreateInstance(t, true);
                    FillEmpty(inner, depth + 1);
                    f.SetValue(target, inner);
                }
            }
        }

        // ---- Instantiate --------------------------------------------------------------------------

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, parent, map, true);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, bool root)
        {
            GameObject go = new GameObject(root ? source.name + "(Clone)" : source.name)
            {
                activeSelfFlag = source.activeSelfFlag, tag = source.tag, placeholder = source.placeholder
            };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.SetParentLocal(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(go);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool builtIn = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    bool copy = builtIn || t == typeof(Behaviour) || (t.Assembly != typeof(Object).Assembly && SerializedFields(t).Contains(f));
                    if (copy && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (!builtIn) FillEmpty(to);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (value is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (IsSerializableClass(t) && !t.IsValueType)
            {
                object copy = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
