// Typed input in place of touches: tap a handler, type into a label, run frames, show the visible labels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Turns one typed line into an action on live game objects found by reflection. It returns an
/// empty string on success, the usage text for help, and otherwise a line starting with "error: ".
/// </summary>
public static class Commands
{
    /// <summary>
    /// DeclaredOnly is used with a walk up the base chain in Tap and TypeInto, so private members
    /// declared on base classes are found as well.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    const string Usage = "commands: tap TYPE.METHOD [ARG] | type TYPE.FIELD TEXT | frames N | show [TYPE] | quit";

    public static string Run(string line)
    {
        // Splits into at most three parts, so the last part keeps its inner spaces: "type
        // Login.nameLabel Jo Smith" sets the text "Jo Smith". A blank line gives no parts and
        // returns "".
        string[] p = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return "";
        try
        {
            switch (p[0])
            {
                // Without a third part arg is null, which selects a method taking no arguments.
                case "tap": if (p.Length > 1) return Tap(p[1], p.Length > 2 ? p[2] : null); break;
                // type without text sets the label to an empty string.
                case "type": if (p.Length > 1) return TypeInto(p[1], p.Length > 2 ? p[2] : ""); break;
                // frames needs exactly one number; a bad number throws and is reported by the
                // general catch.
                case "frames": if (p.Length == 2) { Host.Frames(int.Parse(p[1])); return ""; } break;
                case "help": return Usage;
                case "show": if (p.Length < 3) return Show(p.Length > 1 ? p[1] : null); break;
            }
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps an exception thrown inside the invoked method. The inner exception
            // is written to stderr with its stack trace, and its type and message are returned.
            Console.Error.WriteLine(e.InnerException);
            return "error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
        }
        catch (Exception e) { return "error: " + e.Message; }
        // Unknown commands and wrong argument counts fall through to this line.
        return "error: " + Usage;
    }

    // Live components in hierarchy order, the active ones first.
    static List<MonoBehaviour> Live()
    {
        // Includes inactive objects; Where(b => b) uses Unity's bool conversion to drop null or
        // destroyed components.
        List<MonoBehaviour> all = Host.Roots.SelectMany(g => g.GetComponentsInChildren<MonoBehaviour>(true)).Where(b => b).ToList();
        return all.Where(b => b.gameObject.activeInHierarchy).Concat(all.Where(b => !b.gameObject.activeInHierarchy)).ToList();
    }

    static bool Is(Type t, string name)
    {
        // Matches the simple type name anywhere along the base chain, so a base class name matches
        // every subclass.
        for (; t != null; t = t.BaseType) if (t.Name == name) return true;
        return false;
    }

    // "Type.member" or "Type[i].member": the first (or i-th) live component of that type, and the member name.
    static MonoBehaviour Find(string spec, out string member)
    {
        // "UIMessageComponent[1].AnimDone" gives member "AnimDone", type "UIMessageComponent" and
        // index 1; a missing or leading dot is rejected.
        int dot = spec.LastIndexOf('.');
        if (dot < 1) throw new Exception("expected TYPE.NAME, got " + spec);
        member = spec.Substring(dot + 1);
        string type = spec.Substring(0, dot);
        int index = 0, br = type.IndexOf('[');
        if (br > 0)
        {
            // A bracket is only read when a name comes before it, and a non-numeric index throws.
            index = int.Parse(type.Substring(br + 1).TrimEnd(']'));
            type = type.Substring(0, br);
        }
        // Skip counts only the matching components, in Live's order with active ones first.
        MonoBehaviour b = Live().Where(x => Is(x.GetType(), type)).Skip(index).FirstOrDefault();
        if (b == null) throw new Exception("no live " + type + (br > 0 ? "[" + index + "]" : ""));
        return b;
    }

    static string Tap(string spec, string arg)
    {
        string name;
        MonoBehaviour b = Find(spec, out name);
        int n = arg == null ? 0 : 1;
        MethodInfo m = null;
        // Searches the most derived type first, so its method wins over a base one with the same
        // name and argument count.
        for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethods(Members).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == n);
        if (m == null) throw new Exception(b.GetType().Name + " has no " + name + " taking " + n + " argument(s)");
        object[] args = new object[n];
        if (n == 1)
        {
            Type pt = m.GetParameters()[0].ParameterType;
            // Strings pass as is, enums are parsed by member name, and other types use the
            // invariant culture, so "0.5" converts to 0.5f; a failed conversion throws.
            args[0] = pt == typeof(string) ? arg : pt.IsEnum ? Enum.Parse(pt, arg) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
        }
        // A method that returns an IEnumerator is started as a coroutine on its own component, and
        // it advances only as frames run.
        IEnumerator r = m.Invoke(b, args) as IEnumerator;
        if (r != null) b.StartCoroutine(r);
        return "";
    }

    static string TypeInto(string spec, string text)
    {
        string name;
        MonoBehaviour b = Find(spec, out name);
        FieldInfo f = null;
        for (Type t = b.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(name, Members);
        UILabel label = f == null ? null : f.GetValue(b) as UILabel;
        // A missing field, a field that is not a UILabel, and a null label all give this error.
        if (label == null) throw new Exception(b.GetType().Name + " has no label " + name);
        label.text = text;
        return "";
    }

    // A label shows when its object is active, it is enabled and neither it nor a panel above it is faded out.
    static bool Visible(UILabel l)
    {
        // A label with empty text counts as hidden.
        if (l == null || !l.gameObject.activeInHierarchy || !l.enabled || string.IsNullOrEmpty(l.text)) return false;
        float a = 1;
        // Multiplies the widget and panel alpha of the label and every ancestor: label 1, panel
        // 0.5 and an outer panel 0 give 0, so the label is hidden.
        for (Transform t = l.transform; t != null; t = t.parent)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            UIPanel p = t.GetComponent<UIPanel>();
            a *= (w != null ? w.alpha : 1) * (p != null ? p.alpha : 1);
        }
        return a > 0.001f;
    }

    static string Show(string type)
    {
        StringBuilder sb = new StringBuilder();
        // Lists only active components whose type comes from the game's assembly, narrowed to the
        // given type name or its subclasses.
        List<MonoBehaviour> live = Live().Where(b => b.gameObject.activeInHierarchy && b.GetType().Assembly == typeof(AppMgr).Assembly
            && (type == null || Is(b.GetType(), type))).ToList();
        Dictionary<Type, int> seen = new Dictionary<Type, int>();
        foreach (MonoBehaviour b in live)
        {
            Type t = b.GetType();
            int i;
            // i is the position among listed components of this exact type, which gives the
            // TYPE[i] form that Find accepts.
            seen[t] = i = seen.ContainsKey(t) ? seen[t] + 1 : 0;
            // The index suffix is added only when more than one of the type is listed.
            string owner = live.Count(x => x.GetType() == t) > 1 ? t.Name + "[" + i + "]" : t.Name;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType == typeof(UILabel) && Visible((UILabel)f.GetValue(b)))
                    sb.AppendLine(owner + "." + f.Name + ": " + ((UILabel)f.GetValue(b)).text);
                // Each visible element of a public UILabel array is listed with its index.
                UILabel[] ls = f.GetValue(b) as UILabel[];
                for (int k = 0; ls != null && k < ls.Length; k++)
                    if (Visible(ls[k])) sb.AppendLine(owner + "." + f.Name + "[" + k + "]: " + ls[k].text);
            }
        }
        // Trims the last newline; with nothing visible the result is "", so Program prints
        // nothing.
        return sb.ToString().TrimEnd();
    }
}
