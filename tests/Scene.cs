/*
 * Add and Prefab create an object with its script, then Fill walks the script's public fields and
 * Make builds a value for each unset one, recursing through data classes, components and prefabs
 * until MaxDepth. A field's type and name choose what is built, through Key's loose match against
 * every component type in the game assembly and through the prefabScripts, companions and parts
 * tables where a name cannot settle it. Built objects hang under the object being filled or under
 * the shared inactive prefabs holder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds scene objects the way the game's scenes and prefabs hold them: each public field a script exposes to the
/// editor gets an object of its type (a child of the script's object), and a GameObject field named after a script
/// (dialogRequest, homeRunPlayer...) gets a prefab carrying that script. Prefabs sit under an inactive holder, as
/// assets do: they wake only when the game instantiates them.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Arrays of scene types get ten elements and List&lt;&gt; fields nine. Past MaxDepth,
    /// GameObject fields become plain children while component and data fields stay unset, which
    /// stops the recursion.
    /// </summary>
    const int ArraySize = 10;
    const int MaxDepth = 4;

    /// <summary>
    /// Every concrete, non-generic component type of the game's assembly under its Key; when two
    /// names share a key, the first type found wins.
    /// </summary>
    static readonly Dictionary<string, Type> scripts = typeof(AppManager).Assembly.GetTypes()
        .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType)
        .GroupBy(t => Key(t.Name)).ToDictionary(g => g.Key, g => g.First());

    static GameObject prefabs;

    // Prefabs whose script the field's name does not tell: the script the game takes from each copy.
    static readonly Dictionary<string, Type> prefabScripts = new Dictionary<string, Type>
    {
        { "DialogDailyBonus.dailyItem", typeof(DailyRewardItem) },
        { "DialogPlayerInfo.dataPrefab", typeof(StatsTeamItem) },
        { "DialogSwapPlayer.rosterItemPrefab", typeof(PlayerSwapItem) },
        { "DialogSwapPlayer.rosterTitlePrefab", typeof(TeamRosterSectionTitleItem) },
        { "ShellManager.dialogRate", typeof(DialogRequest) },
        { "StatsAchievementsMenu.achCollectAllItemPrefab", typeof(AchievementCollectAll) },
        { "StatsAchievementsMenu.achievementItemSlimPrefab", typeof(AchievementItem) },
        { "StatsAchievementsMenu.draftPicksHeaderPrefab", typeof(RankTitle) },
        { "StatsBatterMenu.statsPlayerLeftRowHeaderItem", typeof(RankTitle) },
        { "StatsBatterMenu.statsPlayerLeftRowItem", typeof(RankTitle) },
        { "StatsBatterMenu.statsPlayerRightRowHeaderItem", typeof(RankTitle) },
        { "StatsBatterMenu.statsPlayerRightRowItem", typeof(RankTitle) },
        { "StatsPitcherMenu.statsPlayerLeftRowHeaderItem", typeof(RankTitle) },
        { "StatsPitcherMenu.statsPlayerLeftRowItem", typeof(RankTitle) },
        { "StatsPitcherMenu.statsPlayerRightRowHeaderItem", typeof(RankTitle) },
        { "StatsPitcherMenu.statsPlayerRightRowItem", typeof(RankTitle) },
        { "StatsTeamMenu.dataPrefab", typeof(StatsTeamItem) },
        { "StatsTeamMenu.titlePrefab", typeof(RankTitle) },
        { "StoreBoostsMenu.titlePrefab", typeof(TeamRosterSectionTitleItem) },
        { "StoreFreeAgentsMenu.titilePrefab", typeof(TeamRosterSectionTitleItem) },
        { "StoreBoostsMenu.boostsPrefab", typeof(StoreBoostsItem) },
        { "StoreDraftMenu.draftPrefab", typeof(DraftItem) },
        { "StoreDraftMenu.tradePrefab", typeof(TradeItem) },
        { "StoreFreeAgentsMenu.playerPrefab", typeof(FreePlayerItem) },
        { "TeamMenu.rosterItemPrefab", typeof(TeamRosterItem) },
        { "TeamMenu.rosterTitlePrefab", typeof(TeamRosterSectionTitleItem) },
        { "TeamUniformMenu.batPrefab", typeof(BatItem) },
        { "TeamUniformMenu.uniformPrefab", typeof(UniformItem) },
        { "TeamUpgradesMenu.TitleItemPrefab", typeof(TeamRosterSectionTitleItem) },
    };

    /// <summary>
    /// Lowercases the name, deletes every "s" and drops a trailing "menu", so the field statsTeams
    /// and the type StatsTeamMenu both give "tatteam".
    /// </summary>
    static string Key(string name)
    {
        string k = name.ToLowerInvariant().Replace("s", "");
        return k.EndsWith("menu") ? k.Substring(0, k.Length - 4) : k;
    }

    // Components that a script finds on its own object, as its prefab carries them.
    static readonly Dictionary<Type, Type[]> companions = new Dictionary<Type, Type[]>
    {
        { typeof(UniformItem), new[] { typeof(UITexture) } },
        { typeof(BatItem), new[] { typeof(UITexture) } },
        { typeof(CameraManager), new[] { typeof(Camera), typeof(Animation) } },
        { typeof(Ball), new[] { typeof(TrailRenderer) } },
    };

    // Scene objects and the other components the scripts take from them.
    static readonly Dictionary<string, Type[]> parts = new Dictionary<string, Type[]>
    {
        { "DialogPurchase.buttonBuy", new[] { typeof(MoneyItem) } },
        { "DialogTeamManager.bat", new[] { typeof(UITexture) } },
        { "LevelUpMenu.bat", new[] { typeof(UITexture) } },
        { "LevelUpMenu.competeObj", new[] { typeof(TweenScale) } },
        { "LevelUpMenu.level", new[] { typeof(TweenAlpha) } },
        { "LevelUpMenu.reward", new[] { typeof(TweenPosition) } },
        { "LevelUpMenu.lineObj", new[] { typeof(TweenPosition) } },
        { "LevelUpMenu.yellowLight", new[] { typeof(TweenAlpha) } },
        { "ReadyMenu.autoOwn", new[] { typeof(UILabel) } },
        { "ReadyMenu.iceOwn", new[] { typeof(UILabel) } },
        { "RewardMenu.bat", new[] { typeof(UITexture) } },
    };

    static Component AddScript(GameObject go, Type script)
    {
        Type[] with;
        // Companions go on before the script, so they already exist when the script is added.
        if (companions.TryGetValue(script, out with))
            foreach (Type c in with) go.AddComponent(c);
        return go.AddComponent(script);
    }

    /// <summary>A scene object carrying T, with its fields filled (then `edit`ed); it wakes once built.</summary>
    public static T Add<T>(Action<T> edit = null) where T : Component
    {
        // The object stays inactive while fields are filled and edit runs, so Unity holds back
        // Awake on the script and on its children until SetActive(true).
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T script = (T)AddScript(go, typeof(T));
        Fill(script, 0);
        if (edit != null) edit(script);
        go.SetActive(true);
        return script;
    }

    /// <summary>A prefab carrying the script: it wakes in each copy the game instantiates.</summary>
    public static GameObject Prefab(Type script, int depth = 0)
    {
        // Unity's bool test treats a destroyed holder as missing, so one lost with a scene load is
        // rebuilt; being inactive, it keeps every prefab under it from waking.
        if (!prefabs)
        {
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
        }
        GameObject go = new GameObject(script.Name);
        go.transform.parent = prefabs.transform;
        Fill(AddScript(go, script), depth);
        return go;
    }

    static void Fill(Component script, int depth)
    {
        Fill(script, script.GetType(), script.transform, depth);
    }

    static void Fill(object target, Type type, Transform parent, int depth)
    {
        // Walks up the base types while they belong to the game assembly, taking each class's own
        // public fields once; fields already set, by the scene or by edit, are left alone.
        for (Type t = type; t != null && t.Assembly == typeof(AppManager).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (IsSet(f.GetValue(target))) continue;
                // The key passed on is the declaring type's name plus the field name, which
                // prefabScripts and parts are looked up by; a null from Make leaves the field as
                // it was.
                object made = Make(f.FieldType, f.Name, parent, depth, t.Name + "." + f.Name);
                if (made != null) f.SetValue(target, made);
            }
        }
    }

    static object Make(Type type, string name, Transform parent, int depth, string field = "")
    {
        // Each element of an array is named after the field plus its index and shares the field's
        // key.
        if (type.IsArray && IsSceneType(type.GetElementType()))
        {
            Array items = Array.CreateInstance(type.GetElementType(), ArraySize);
            for (int i = 0; i < ArraySize; i++) items.SetValue(Make(type.GetElementType(), name + i, parent, depth, field), i);
            return items;
        }
        // List elements are made without the field key, so prefabScripts and parts never apply to
        // them.
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsSceneType(type.GetGenericArguments()[0]))
        {
            IList items = (IList)Activator.CreateInstance(type);
            for (int i = 0; i < 9; i++) items.Add(Make(type.GetGenericArguments()[0], name + i, parent, depth));
            return items;
        }
        // Data classes are created through their parameterless constructor and filled one level
        // deeper; their scene objects hang under the owner's parent.
        if (IsSerializable(type) && depth < MaxDepth)
        {
            object data = Activator.CreateInstance(type);
            Fill(data, type, parent, depth + 1);
            return data;
        }
        if (type == typeof(GameObject))
        {
            Type script;
            // A GameObject field becomes a prefab when prefabScripts names its script or when the
            // field name, with "Prefab" removed, keys a MonoBehaviour, as dialogRequest and
            // DialogRequest both key to "dialogrequet". Otherwise it is a plain child carrying any
            // parts listed for it, each one filled.
            if (depth < MaxDepth && (prefabScripts.TryGetValue(field, out script) ||
                scripts.TryGetValue(Key(name.Replace("Prefab", "").Replace("prefab", "")), out script) && typeof(MonoBehaviour).IsAssignableFrom(script)))
                return Prefab(script, depth + 1);
            GameObject part = Child(name, parent).gameObject;
            Type[] with;
            if (parts.TryGetValue(field, out with))
                foreach (Type c in with) Fill(AddScript(part, c), depth + 1);
            return part;
        }
        // Singleton types are skipped. When the name keys a subclass of the field type, that
        // subclass is added; an abstract pick leaves the field null, a Transform field gets the
        // bare child, and parts here are added without being filled.
        if (typeof(Component).IsAssignableFrom(type) && depth < MaxDepth && !IsSingleton(type))
        {
            Type script;
            if (!scripts.TryGetValue(Key(name), out script) || !type.IsAssignableFrom(script)) script = type;
            if (script.IsAbstract) return null;
            Transform child = Child(name, parent);
            if (script == typeof(Transform)) return child;
            Component c = AddScript(child.gameObject, script);
            Fill(c, depth + 1);
            Type[] with;
            if (parts.TryGetValue(field, out with))
                foreach (Type p in with) child.gameObject.AddComponent(p);
            return c;
        }
        return null;
    }

    // A scene's one-of-a-kind managers are found through their instance, not copied into every script that names them.
    static bool IsSingleton(Type t)
    {
        // True when the type has a public static field of its own type, as an instance field has;
        // FlattenHierarchy also counts public static fields of base classes.
        return t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(f => f.FieldType == t);
    }

    static bool IsSet(object value)
    {
        // Unity's bool conversion counts a destroyed object as unset. Generic lists count only
        // when they hold items, and any other non-null value, arrays included, counts as set.
        if (value is UnityEngine.Object) return (UnityEngine.Object)value;
        if (value is IList && value.GetType().IsGenericType) return ((IList)value).Count > 0;
        return value != null;
    }

    static bool IsSceneType(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || IsSerializable(t); }

    /// <summary>
    /// Only [Serializable] classes of the game assembly that are not components count as data to
    /// build.
    /// </summary>
    static bool IsSerializable(Type t) { return t.IsClass && t.IsSerializable && t.Assembly == typeof(AppManager).Assembly && !typeof(Component).IsAssignableFrom(t); }

    static Transform Child(string name, Transform parent)
    {
        // The new object is active itself, but stays inactive in the hierarchy while its parent
        // is.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.transform;
    }
}
