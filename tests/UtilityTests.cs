/*
 * Tests the game's utility, inventory and effect components against a scripted Unity host: hashing
 * and Base64 helpers, a priority queue, HSB colour conversion, a local timer, file storage,
 * inventory components and frame-driven effects. Tests that drive frames call Reset first, build
 * objects with Make, advance time through Frames, and then check component state. Frames also
 * fails the test if anything was written to standard error since the last Reset.
 */
using System;
using System.IO;
using System.Reflection;
using BrateLor.VFX;
using CryptMessage;
using UnityEngine;
using Xunit;

public class UtilityTests
{
    /// <summary>
    /// Receives whatever is written to standard error; each Reset replaces it, so Frames only sees
    /// errors from the current test.
    /// </summary>
    static StringWriter sErrors;

    /// <summary>
    /// Must run before Frames in a test, because Frames reads sErrors and it is null until the
    /// first Reset.
    /// </summary>
    static void Reset()
    {
        Host.Reset();
        sErrors = new StringWriter();
        Console.SetError(sErrors);
    }

    /// <summary>
    /// Advances the host by n frames, then requires standard error to still be empty.
    /// </summary>
    static void Frames(int n)
    {
        Host.Frames(n);
        Assert.Equal("", sErrors.ToString());
    }

    /// <summary>
    /// Creates a fresh GameObject named after T and adds T to it. Passing false to SetParent keeps
    /// the child's local transform rather than its world position.
    /// </summary>
    static T Make<T>(Transform parent = null) where T : Component
    {
        T c = new GameObject(typeof(T).Name).AddComponent<T>();
        if (parent != null) c.transform.SetParent(parent, false);
        return c;
    }

    [Fact]
    public void EncodersAndHashes()
    {
        // The expected auth string for "id" is a fixed value. The next two asserts check lowercase
        // hex MD5 and SHA-1 digests of "abc".
        Assert.Equal("MOBAidFM", DataSecurity.GetPackingAuthString("id"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", DataSecurity.GetMD5("abc"));
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", DataSecurity.GetSha1("abc"));

        Assert.Equal("WzHy", EncodingClass.Base64Decoding(EncodingClass.Base64Encoding("WzHy")));
        Assert.Equal("abc", EncodingClass.Base64Decoding(EncodingClass.Base64Encoding("abc")));
        Assert.Equal("a b", EncodingClass.Base64Decoding(EncodingClass.Base64Encoding("a b")));
        // Four input bytes encode to eight characters, the last two being "=" padding.
        Assert.Equal("V3pIeQ==", EncodingClass.Base64Encoding("WzHy"));
    }

    [Fact]
    public void QueueColorAndTimer()
    {
        PriorityQueue queue = new PriorityQueue();
        Node b = new Node { priority = 1 }, c = new Node { priority = 2 };
        // Priorities are pushed as 3, 1, 2. First must return the lowest value (b, priority 1),
        // and after b is removed it must return c (priority 2).
        queue.Push(new Node { priority = 3 });
        queue.Push(b);
        queue.Push(c);
        Assert.Equal(3, queue.Length);
        Assert.Same(b, queue.First());
        queue.Remove(b);
        Assert.Same(c, queue.First());
        Assert.False(queue.Contains(b));

        HSBColor red = new HSBColor(Color.red);
        Assert.Equal(new[] { 0f, 1f, 1f }, new[] { red.h, red.s, red.b });
        // Max channel is green 0.6 and min is 0.2, so hue = 120 + 60·(0.4−0.2)/0.4 = 150 degrees.
        // Hue is stored as a fraction of 360 and brightness as 0.6.
        HSBColor teal = HSBColor.FromColor(new Color(0.2f, 0.6f, 0.4f, 0.5f));
        Assert.Equal(150f / 360f, teal.h, 4);
        Color back = teal.ToColor();
        Assert.Equal(0.4f, back.b, 4);
        // Halfway from black, brightness is 0.6/2 = 0.3. Hue is expected to equal teal's exactly
        // rather than being averaged.
        HSBColor half = HSBColor.Lerp(new HSBColor(0, 0, 0), teal, 0.5f);
        Assert.Equal(teal.h, half.h);
        Assert.Equal(0.3f, half.b, 4);

        LocalTimer timer = new LocalTimer();
        // The start is 2 days, 90 minutes and 5 seconds ago, which is 49.5 hours. So whole hours
        // are 49, leftover minutes are 30, and the extra 5 seconds keep the ticks strictly above
        // 2970 minutes.
        timer.Initialization(DateTime.Now.AddDays(-2).AddMinutes(-90).AddSeconds(-5).Ticks);
        Assert.Equal(49, timer.GetHourInterval());
        Assert.Equal(30, timer.GetMinInterval());
        Assert.True(timer.GetTicksInterval() > TimeSpan.FromMinutes(2970).Ticks);
    }

    [Fact]
    public void NativeDataStorageWritesUnderDataPath()
    {
        // GAME_SAVE points storage at a fresh save directory. Saving to "native" must create
        // native.txt there, and loading an absent file returns an empty string.
        string save = Play.NewSave();
        Environment.SetEnvironmentVariable("GAME_SAVE", save);
        NativeDataStorage storage = new NativeDataStorage();
        storage.SaveLocalDataToTxt("club-save-marker", "native");
        Assert.True(File.Exists(Path.Combine(save, "native.txt")));
        Assert.Contains("club-save-marker", storage.LoadLocalData("native.txt"));
        Assert.Equal("", storage.LoadLocalData("missing.txt"));
    }

    [Fact]
    public void InventoryExamples()
    {
        Reset();
        InvDatabase db = Make<InvDatabase>();
        db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, iconName = "sword" });

        EquipItems equip = Make<EquipItems>();
        // Id 99 has no database entry. After one frame the equipment must hold only the sword, and
        // EquipItems must have removed itself.
        equip.itemIDs = new[] { 0, 99 };
        Frames(1);
        InvEquipment eq = equip.GetComponent<InvEquipment>();
        Assert.Equal("Sword", eq.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
        Assert.Null(eq.GetComponent<EquipItems>());

        EquipRandomItem random = Make<EquipRandomItem>();
        random.equipment = Make<InvEquipment>();
        // OnClick is non-public, so it is invoked through reflection. With one item in the
        // database, the random pick must be the sword.
        typeof(EquipRandomItem).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(random, null);
        Assert.Equal("Sword", random.equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);

        UIEquipmentSlot slot = Make<UIEquipmentSlot>();
        slot.equipment = eq;
        slot.slot = InvBaseItem.Slot.Weapon;
        slot.label = Make<UILabel>(slot.transform);
        slot.icon = Make<UISprite>(slot.transform);
        UIStorageSlot stored = Make<UIStorageSlot>();
        stored.storage = Make<UIItemStorage>();
        stored.slot = 2;
        stored.label = Make<UILabel>(stored.transform);
        // The storage label must show the quality before the base name: "Epic Sword".
        stored.storage.Replace(2, new InvGameItem(0, null) { quality = InvGameItem.Quality.Epic });
        Frames(1);
        Assert.Equal(eq.GetItem(InvBaseItem.Slot.Weapon).name, slot.label.text);
        Assert.Equal("sword", slot.icon.spriteName);
        Assert.Equal("Epic Sword", stored.label.text);

        InvAttachmentPoint point = Make<InvAttachmentPoint>();
        GameObject prefab = new GameObject("Blade");
        prefab.transform.localPosition = new Vector3(5, 5, 5);
        // The child is reset to the point's origin even though the prefab sits at (5,5,5).
        // Re-attaching the same prefab returns the same child, while a different prefab replaces
        // it.
        GameObject child = point.Attach(prefab);
        Assert.True(child.transform.parent == point.transform && child.transform.localPosition == Vector3.zero);
        Assert.Same(child, point.Attach(prefab));
        Assert.NotSame(child, point.Attach(new GameObject("Axe")));
        Frames(1);
        // Unity's bool conversion is false once the replaced child has been destroyed.
        Assert.False(child);
    }

    [Fact]
    public void EffectComponents()
    {
        Reset();
        EffectDissolveCard card = Make<EffectDissolveCard>();
        card.mainMater = Make<Renderer>(card.transform);
        card.CardPassiveEffect = Make<ParticleComponent>(card.transform);
        ParticleSystem sparks = Make<ParticleSystem>(card.CardPassiveEffect.transform);
        bool ended = false;
        card.EffectEndEvent += () => ended = true;
        card.Init();
        card.Ready();
        // Ready sets the dissolve power to 0.65. After Active, the end event must not fire within
        // 30 frames but must fire by 70, with the power below 0.2.
        Assert.Equal(0.65f, card.mainMater.material.GetFloat("_DissolvePower"));
        card.Active();
        Assert.True(sparks.isPlaying);
        Frames(30);
        Assert.False(ended);
        Frames(40);
        Assert.True(ended);
        Assert.True(card.mainMater.material.GetFloat("_DissolvePower") < 0.2f);

        DestroyOnParticlesDead burst = Make<DestroyOnParticlesDead>();
        // The burst must still exist after 25 frames and be destroyed by 55.
        Make<ParticleSystem>(burst.transform).Play();
        Frames(25);
        Assert.True(burst);
        Frames(30);
        Assert.False(burst);

        TrailRenderer trail = Make<TrailRenderer>(new GameObject("Trails").transform);
        // One watcher sits on the trail's parent. The other uses continuous refresh and gets its
        // trail after being added. Destroying the trails must remove both within two frames.
        DestroyOnTrailsDestroyed trails = trail.transform.parent.gameObject.AddComponent<DestroyOnTrailsDestroyed>();
        DestroyOnTrailsDestroyed watch = Make<DestroyOnTrailsDestroyed>();
        watch.continousRefresh = true;
        TrailRenderer watched = Make<TrailRenderer>(watch.transform);
        Frames(3);
        Assert.True(trails && watch);
        UnityEngine.Object.Destroy(trail.gameObject);
        UnityEngine.Object.Destroy(watched.gameObject);
        Frames(2);
        Assert.False(trails || watch);

        UILabel label = Make<UILabel>();
        label.color = new Color(0, 0, 0, 0.5f);
        TweenTextColors tween = label.gameObject.AddComponent<TweenTextColors>();
        // A setting of 25 should give the red–yellow colour at 0.5 while keeping the label's
        // original alpha of 0.5. A setting of 100 should bring red to zero.
        tween.Set100to1(25);
        Frames(1);
        Assert.Equal(Color.Lerp(Color.red, Color.yellow, 0.5f).g, label.color.g, 4);
        Assert.Equal(0.5f, label.color.a);
        tween.Set100to1(100);
        Frames(1);
        Assert.Equal(0f, label.color.r);

        ShowFPS fps = Make<UnityEngine.UI.Text>().gameObject.AddComponent<ShowFPS>();
        // Without a Text component, ShowFPS must disable itself. The one with Text must report
        // 50.00 FPS after 26 frames, with a full green material.
        ShowFPS idle = Make<ShowFPS>();
        Frames(26);
        UnityEngine.UI.Text text = fps.GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("50.00 FPS", text.text);
        Assert.Equal(1f, text.material.color.g);
        Assert.False(idle.enabled);
    }
}
