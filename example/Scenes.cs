// Does the editor's part: builds the Boot, Main and Play scenes with the references a scene file would hold.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds scenes in code. Root makes each scene's root while it is inactive, and Wire fills the
/// empty public engine-object fields of game components, using the tables below to decide array
/// sizes, child rows, prefabs, tween callbacks and panels that start closed.
/// </summary>
public static class Scenes
{
    // In the order of UIManager's index constants.
    static readonly Type[] MainScreens = {
        typeof(AppCheckBarMgr), typeof(LoginMgr), typeof(TopUserInfoMgr), typeof(IndicatorMgr), typeof(AlertWindowMgr),
        typeof(SelectClubWindowMgr), typeof(NoticeMgr), typeof(HomeMgr), typeof(SideMenuMgr), typeof(CardOpenMgr),
        typeof(TutoMgr), typeof(LeagueMgr), typeof(ScheduleMgr), typeof(ManagementMgr), typeof(PlayMgr), typeof(ScoutMgr),
        typeof(IncomeMgr), typeof(PlayerInfoMgr), typeof(TopBtnMgr), typeof(CashShopMgr), typeof(SeasonResultMgr),
        typeof(LeagueGradeMsgMgr), typeof(ConfigureMgr) };

    // Array lengths as the code indexes them; others get DefaultSize (five roles, five stars, five line-up slots).
    const int DefaultSize = 5;
    /// <summary>
    /// Keys use the "Type.field" form that Wire builds; a size of 0 gives an empty array and no
    /// holder object.
    /// </summary>
    static readonly Dictionary<string, int> Sizes = new Dictionary<string, int> {
        { "SoundManager.mBgmResources", 2 }, { "SoundManager.mEffectResources", 6 },
        { "TopBtnMgr.Btns", 3 }, { "TopBtnMgr.BtnLabels", 3 }, { "TopBtnMgr.BtnToggles", 3 },
        { "CashShopMgr.items", 3 }, { "UITeamDataComponentsMgr.mTopComponets", 2 },
        { "UIResultMgr.matchdownComponents", 3 }, { "UIResultMgr.resultDatas", 3 },
        { "UIManageTacticPanel.leftPhysicalStatus", 6 }, { "UIManageTacticPanel.rightPhysicalStatus", 6 },
        { "UIManageTacticPanel.leftRoleStatus", 4 }, { "UIManageTacticPanel.rightRoleStatus", 4 },
        { "UIEventAnchor.eventTypeSprite", 7 }, { "UISelectClubCompents.ClubIconSpriteList", 10 },
        { "UIManagePlayerPanel.playerToggles", 0 }, { "UIManagePlayerPanel.conPhyLabels", 6 } };

    // Objects whose children the code counts or fills: row component (null: a bare transform) and count.
    static readonly Dictionary<string, KeyValuePair<Type, int>> Items = new Dictionary<string, KeyValuePair<Type, int>> {
        { "CardOpenMgr.mPackagePlayerWrap", Rows(typeof(UIPickPlayerListComponent), 20) },
        { "UILastGameReportComponent.reportWrap", Rows(typeof(UIMatchResultComponent), 20) },
        { "UIManagePlayerPanel.playerListWrap", Rows(typeof(UIManagePlayerInfoComponent), 30) },
        { "UIManagePlayerPanel.playerListGrid", Rows(typeof(UIToggle), 1) },
        { "UIManageTacticPanel.playersWrap", Rows(typeof(UITacticPlayerComponent), 30) },
        { "UISideDataMgr.redSideParent", Rows(typeof(UIPlayerInfoComponents), 5) },
        { "UISideDataMgr.blueSideParent", Rows(typeof(UIPlayerInfoComponents), 5) },
        { "SimulaterMgr.playerPinParent", Rows(null, 10) },
        { "SimulaterMgr.redSideBuildParent", Rows(null, 15) },
        { "SimulaterMgr.blueSideBuildParent", Rows(null, 15) } };

    /// <summary>
    /// Fields whose value is a template: Make builds it under the inactive Prefabs child as an
    /// object carrying the given component, so the template itself never becomes active.
    /// </summary>
    static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type> {
        { "CardOpenMgr.pickPlayerPrefab", typeof(UIPickReadyComponent) } };

    // Tweens whose end the code waits for, and the owner's method it names for that.
    static readonly Dictionary<string, string> TweenEnds = new Dictionary<string, string> {
        { "PlayMgr.playEffectPos", "EffectDone" }, { "MessageMgr.mTaDragonHunt", "DragonEffectDone" },
        { "MessageMgr.mTaBaronHunt", "BaronEffectDone" }, { "TopUserInfoMgr.mThisTa", "PanelAnimDone" },
        { "UIMessageComponent.mTa", "AnimDone" } };

    // Panels that no start code closes (the others are closed by their screen's Begin).
    static readonly string[] StartClosed = { "AppCheckBarMgr.ThisPanel", "CashShopMgr.ThisPanel",
        "LeagueGradeMsgMgr.ThisPanel", "SeasonResultMgr.ThisPanel", "UIResultMgr.ThisPanel" };

    /// <summary>
    /// A GameObject field ending in one of these, with at least one character before the suffix, is
    /// a group whose stem is the rest: "PatchNotiPanel" gives "PatchNoti".
    /// </summary>
    static readonly string[] GroupSuffixes = { "Panel", "Object", "Obj", "Window" };

    /// <summary>
    /// sRoot is the root Root is building, and the Play callback adds to it; sPrefabs is that
    /// root's template holder used by Make. Each Root call replaces both.
    /// </summary>
    static Transform sRoot, sPrefabs;

    static KeyValuePair<Type, int> Rows(Type t, int n) { return new KeyValuePair<Type, int>(t, n); }

    /// <summary>
    /// Resets the host and registers Build, so later scene loads by name come back here. It then
    /// makes the two lasting roots, SoundManager first.
    /// </summary>
    public static void Boot()
    {
        Host.Reset();
        Host.SceneBuilder = Build;
        Root("SoundManager", typeof(SoundManager));
        Root("AppMgr", typeof(AppMgr));
    }

    public static void Build(string name)
    {
        switch (name)
        {
            case "Main":
                // Gives UIManager one child per screen, in MainScreens order.
                Root("UIManager", typeof(UIManager), MainScreens);
                break;
            case "Play":
                // These arrays are filled before Wire runs, so Wire skips them. The managers they
                // hold are scene-wide types, so Existing reuses them for other fields.
                Root("GamePlayer", typeof(GamePlayer), null, () =>
                {
                    UIMgr ui = Add<UIMgr>(sRoot);
                    sRoot.GetComponent<GamePlayer>().mComponentsMgrs = new AdvanceManager[] { ui, Add<MessageMgr>(sRoot), Add<SimulaterMgr>(sRoot) };
                    ui.GameUIStorage = new GameUIBase[] { Add<UITeamDataComponentsMgr>(ui.transform), Add<UITimerMgr>(ui.transform),
                        Add<UIOptionDataMgr>(ui.transform), Add<UISideDataMgr>(ui.transform), Add<UIResultMgr>(ui.transform) };
                });
                break;
            default:
                // An unknown scene name only logs an error; nothing is built.
                Debug.LogError("No scene named " + name);
                break;
        }
    }

    static T Add<T>(Transform parent) where T : Component
    {
        return Child(typeof(T).Name, parent).gameObject.AddComponent<T>();
    }

    // Builds a scene root while inactive, wires it, then activates it so every Awake sees its references.
    static void Root(string name, Type type, Type[] children = null, Action build = null)
    {
        GameObject go = new GameObject(name);
        // The root stays inactive until wiring ends, so no Awake runs before its fields are set.
        go.SetActive(false);
        sRoot = go.transform;
        go.AddComponent(type);
        foreach (Type t in children ?? Type.EmptyTypes) Child(t.Name, sRoot).gameObject.AddComponent(t);
        if (build != null) build();
        // The Prefabs holder is made after the build callback and kept inactive, so templates
        // built under it stay off when the root activates.
        sPrefabs = Child("Prefabs", sRoot);
        sPrefabs.gameObject.SetActive(false);
        // Visits inactive children too. Fields filled by an earlier recursive Wire are no longer
        // empty, so visiting that component again changes nothing.
        foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true)) Wire(b, 0);
        go.SetActive(true);
    }

    static Transform Child(string name, Transform parent)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        return t;
    }

    static bool Game(Type t) { return t.Assembly == typeof(AppMgr).Assembly; }

    /// <summary>
    /// ThisPanel comes first, group objects next, everything else last; OrderBy keeps field order
    /// within a rank, so groups exist before the fields placed under them.
    /// </summary>
    static int Rank(FieldInfo f)
    {
        if (f.Name == "ThisPanel") return 0;
        return Group(f) != null ? 1 : 2;
    }

    static string Group(FieldInfo f)
    {
        if (f.FieldType != typeof(GameObject)) return null;
        string s = GroupSuffixes.FirstOrDefault(x => f.Name.EndsWith(x) && f.Name.Length > x.Length);
        // ThisPanel is never a group, though it ends in "Panel".
        return s == null || f.Name == "ThisPanel" ? null : f.Name.Substring(0, f.Name.Length - s.Length);
    }

    static Transform Of(object o)
    {
        // Returns null for anything that is neither a GameObject nor a Component, such as arrays.
        return o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
    }

    // Group objects (LoginBtnObj, PatchNotiPanel) sit beside ThisPanel; a field they prefix (LoginBtnLabel) goes
    // under its group, any other under ThisPanel.
    static Transform Parent(Component c, FieldInfo f, FieldInfo[] fields)
    {
        // ThisPanel and group objects sit directly on the component's own object.
        if (f.Name == "ThisPanel" || Group(f) != null) return c.transform;
        foreach (FieldInfo g in fields)
            if (g != f && Group(g) != null && f.Name.Contains(Group(g)) && Of(g.GetValue(c)) != null) return Of(g.GetValue(c));
        FieldInfo p = fields.FirstOrDefault(x => x.Name == "ThisPanel");
        // Otherwise the field goes under ThisPanel when it is set, or else on the component's own
        // object.
        return p != null && Of(p.GetValue(c)) != null ? Of(p.GetValue(c)) : c.transform;
    }

    static Type Elem(Type t) { return t.IsArray ? t.GetElementType() : t; }

    // Fills every empty public field that holds an engine object, recursing into the new ones.
    static void Wire(Component c, int depth)
    {
        Type type = c.GetType();
        // Only game components are wired; the depth limit of 8 stops recursion through newly made
        // components.
        if (!Game(type) || depth > 8) return;
        FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => typeof(Object).IsAssignableFrom(Elem(f.FieldType))).OrderBy(Rank).ToArray();
        foreach (FieldInfo f in fields)
        {
            object v = f.GetValue(c);
            // Fields already set, whether a non-empty array or a non-null object, are left alone;
            // this keeps the Play callback's arrays and makes a repeat visit harmless.
            if (v is Array ? ((Array)v).Length > 0 : (Object)v != null) continue;
            string key = type.Name + "." + f.Name;
            Transform parent = Parent(c, f, fields);
            if (!f.FieldType.IsArray)
            {
                f.SetValue(c, Make(f.FieldType, c, key, f.Name, parent, depth));
                // These panels are made and then turned off, since no Begin closes them.
                if (StartClosed.Contains(key)) Of(f.GetValue(c)).gameObject.SetActive(false);
                continue;
            }
            Type et = f.FieldType.GetElementType();
            int n;
            if (!Sizes.TryGetValue(key, out n)) n = DefaultSize;
            Array a = Array.CreateInstance(et, n);
            // When a twin array exists, element i is made under the twin's element i instead of
            // under a new holder.
            Array twin = Twin(c, f, fields, n);
            Transform holder = n > 0 && twin == null ? Child(f.Name, parent) : null;
            // Components and GameObjects each get their own child, named "0", "1" and so on; other
            // Object types only receive the holder.
            bool scene = typeof(Component).IsAssignableFrom(et) || et == typeof(GameObject);
            for (int i = 0; i < n; i++)
                a.SetValue(Make(et, c, key, f.Name, twin != null ? Of(twin.GetValue(i)) : scene ? Child(i.ToString(), holder) : holder, depth), i);
            f.SetValue(c, a);
        }
    }

    // An earlier array of the same length and name stem (Btns for BtnLabels): its elements hold this one's.
    static Array Twin(Component c, FieldInfo f, FieldInfo[] fields, int n)
    {
        // Only arrays that come before f in Rank order are checked, so they are already filled.
        foreach (FieldInfo g in fields.TakeWhile(x => x != f).Where(x => x.FieldType.IsArray))
        {
            int k = 0;
            while (k < f.Name.Length && k < g.Name.Length && f.Name[k] == g.Name[k]) k++;
            Array a = g.GetValue(c) as Array;
            // The twin must match the length, be non-empty, and have a transform on its first
            // element.
            if (k >= 3 && a != null && a.Length == n && n > 0 && Of(a.GetValue(0)) != null) return a;
        }
        return null;
    }

    static Object Make(Type t, Component owner, string key, string name, Transform parent, int depth)
    {
        Type row;
        // A Prefabs entry wins over the field type; the field gets the template's GameObject.
        if (Prefabs.TryGetValue(key, out row))
        {
            Transform p = Child(name, sPrefabs);
            Wire(p.gameObject.AddComponent(row), depth + 1);
            return p.gameObject;
        }
        if (t == typeof(GameObject)) return Child(name, parent).gameObject;
        if (!typeof(Component).IsAssignableFrom(t))
            return t.GetConstructor(Type.EmptyTypes) != null ? (Object)Activator.CreateInstance(t) : null;
        // Reuses a matching component on an ancestor or a scene-wide one before making a new one.
        Component found = Existing(t, parent);
        if (found != null) return found;

        Transform tr = Child(name, parent);
        // A Transform field gets the new child itself, since AddComponent cannot add a Transform.
        Component c = t == typeof(Transform) ? tr : tr.gameObject.AddComponent(t);
        TweenAlpha ta = c as TweenAlpha;
        if (ta != null)
        {
            // A TweenAlpha starts from alpha 0, and its object gets a UIPanel for it to fade;
            // Commands.Visible reads that panel's alpha.
            ta.from = 0;
            tr.gameObject.AddComponent<UIPanel>();
        }
        string end;
        // The tween's onFinished calls the named method on the owner, so code waiting for the
        // tween's end is called back.
        if (TweenEnds.TryGetValue(key, out end)) ((UITweener)c).onFinished.Add(new EventDelegate((MonoBehaviour)owner, end));
        KeyValuePair<Type, int> items;
        // Adds children "0" to "n-1" under the new object, each carrying the row component, wired
        // one level deeper, or left bare when the type is null.
        if (Items.TryGetValue(key, out items))
            for (int i = 0; i < items.Value; i++)
            {
                Transform it = Child(i.ToString(), tr);
                if (items.Key != null) Wire(it.gameObject.AddComponent(items.Key), depth + 1);
            }
        Wire(c, depth + 1);
        return c;
    }

    static bool SceneWide(Type t)
    {
        // True for subclasses of these managers and screens, and for any Singleton<>
        // instantiation, since one such object serves the whole scene.
        for (Type b = t; b != null; b = b.BaseType)
            if (b == typeof(AdvanceManager) || b == typeof(UIManager) || b == typeof(GamePlayer) || b == typeof(GameUIBase)
                || b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>)) return true;
        return false;
    }

    // A manager or screen already in the scene, or a component of that type on an ancestor.
    static Component Existing(Type t, Transform parent)
    {
        if (!Game(t)) return null;
        // Checks the parent itself first, then each ancestor up to the root.
        for (Transform a = parent; a != null; a = a.parent)
            if (a.GetComponent(t) != null) return a.GetComponent(t);
        if (!SceneWide(t)) return null;
        // Searches every root, inactive objects included, and returns the first instance of the
        // type or a subclass.
        return Host.Roots.SelectMany(g => g.GetComponentsInChildren<Component>(true)).FirstOrDefault(t.IsInstanceOfType);
    }
}
