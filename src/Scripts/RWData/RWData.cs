/*
 * Saves subclasses as JSON strings in Unity's PlayerPrefs. Load returns the stored record or, when
 * the key is absent, a new instance with its field initializer values; Save overwrites the key
 * with the current fields. FieldResolver makes Json.NET read and write every instance field and no
 * properties. Replace makes stored collections take the place of initialized ones instead of being
 * added to them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Base of the saved records: each is kept in PlayerPrefs as JSON under its key, with all of its fields.
/// </summary>
public class RWData
{
    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new FieldResolver(),
        ObjectCreationHandling = ObjectCreationHandling.Replace
    };

    public static T Load<T>(string key) where T : RWData, new()
    {
        // For a missing key, SettingData, for example, comes back with musicOn at 248 and
        // notification true.
        if (!PlayerPrefs.HasKey(key))
        {
            return new T();
        }
        // Fields absent from the stored JSON keep their initializer values. Malformed JSON makes
        // Json.NET throw.
        return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key), settings);
    }

    public void Save(string key)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(this, settings));
    }

    private class FieldResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> fields = new List<MemberInfo>();
            // Walking up the base types with DeclaredOnly collects private fields of base classes
            // as well, each only once. Static fields such as prefsKey are left out.
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            return fields;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            // Forced on so that private fields are both written and read back.
            property.Readable = true;
            property.Writable = true;
            return property;
        }
    }
}
