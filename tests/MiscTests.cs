/*
 * Unit checks for small engine-side types. They cover D2Object handle lookup and single destroy,
 * and HandleManager slot reuse. They cover Vector3Int fixed-point math, where 1000 stands for 1.0,
 * and DragCard easing under a fixed frame time. They also cover SpriteGroup lookup by name. Tests
 * that change static state such as Console.Out or Time.deltaTime put it back in finally.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MiscTests
{
    [Fact]
    public void D2Object_FoundByHandleUntilDestroyedOnce()
    {
        D2Object obj = new D2Object();
        Assert.Same(obj, D2Object.GetObjectRef(obj.handle));
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured so the destroy log lines can be counted.
        Console.SetOut(log);
        try
        {
            obj.Destroy();
            obj.Destroy();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.Null(D2Object.GetObjectRef(obj.handle));
        // Exactly one line, and it reads "destroy D2Object", so the second Destroy logs nothing.
        Assert.Single(log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries), "destroy D2Object");

        // a destroyed object that nothing holds is collected and finalized, which frees its slot
        WeakReference weak = _DestroyedAndDropped();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // The finalizer runs only after the first collection; the second collection reclaims what
        // it left behind.
        GC.Collect();
        Assert.False(weak.IsAlive);
    }

    /// <summary>
    /// Without inlining, the local obj lives only in this frame, so nothing on the test's stack
    /// still refers to it during collection.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static WeakReference _DestroyedAndDropped()
    {
        D2Object obj = new D2Object();
        obj.Destroy();
        return new WeakReference(obj);
    }

    // D2Object frees its slot in its finalizer, so the slot rule it rests on is checked on the
    // manager itself.
    [Fact]
    public void HandleManager_ReleasedSlotsOldHandleMissesNewObject()
    {
        cs.HandleManager<object> manager = new cs.HandleManager<object>();
        cs.Handle stale = new cs.Handle(), handle = new cs.Handle();
        object first = manager.Acquire(stale);
        Assert.Same(first, manager.Release(stale));
        object second = manager.Acquire(handle);
        // The released slot is reused, so both handles carry the same index.
        Assert.Equal(stale.index, handle.index);
        // The stale handle no longer resolves although its index matches, so a lookup checks more
        // than the index.
        Assert.Null(manager.GetReference(stale));
        Assert.Same(second, manager.GetReference(handle));
    }

    [Fact]
    public void Vector3Int_FixedPointArithmetic()
    {
        Vector3Int a = new Vector3Int(1500, -2000, 0), b = new Vector3Int(2000, 500, 3000);
        Assert.True(a + b == new Vector3Int(3500, -1500, 3000));
        Assert.True(a - b == new Vector3Int(-500, -2500, -3000));
        // Products are rescaled by 1000: 1500 * 2000 / 1000 = 3000 and -2000 * 500 / 1000 = -1000.
        Assert.True(a * b == new Vector3Int(3000, -1000, 0));
        Assert.True(a * 2500 == new Vector3Int(3750, -5000, 0));
        Assert.True(a != b);
        Assert.True(a.Equals(new Vector3Int(1500, -2000, 0)));
        // Each component becomes 1000, -1000 or 0 according to its sign.
        Assert.True(a.GetSign() == new Vector3Int(1000, -1000, 0));
        // Not rescaled: 1500 * 1500 + 2000 * 2000 = 6250000 raw units.
        Assert.Equal(6250000, a.Square());
        Assert.True(Vector3Int.one == new Vector3Int(1000, 1000, 1000));
        Assert.Equal(new Vector3(1.5f, -2f, 0f), a.ToVector3());
        Assert.True(Vector3Int.FromVector3(new Vector3(1.5f, -2f, 0f)) == a);
    }

    [Fact]
    public void Vector3Int_LargeProductsDoNotOverflow()
    {
        Vector3Int a = new Vector3Int(50000, -50000, 0);
        // 50000 * 50000 = 2500000000 exceeds int.MaxValue before the division by 1000, so the
        // product must be formed in a wider type to give 2500000.
        Assert.True(a * a == new Vector3Int(2500000, 2500000, 0));
        Assert.True(a * 50000 == new Vector3Int(2500000, -2500000, 0));
    }

    [Fact]
    public void Vector3Int_TruncatesTowardZero()
    {
        // 0.0019 * 1000 = 1.9 becomes 1, -1.9 becomes -1, and 2500.9 becomes 2500.
        Assert.True(Vector3Int.FromVector3(new Vector3(0.0019f, -0.0019f, 2.5009f)) == new Vector3Int(1, -1, 2500));
        // 1999 * 500 / 1000 = 999.5 truncates to 999, and 1 * 500 / 1000 truncates to 0.
        Assert.True(new Vector3Int(1999, -1999, 1) * 500 == new Vector3Int(999, -999, 0));
    }

    [Fact]
    public void DragCard_EasesTowardTarget()
    {
        float fDelta = Time.deltaTime;
        // A fixed frame time makes the movement per Update deterministic; the old value is put
        // back in finally.
        Time.deltaTime = 1f / 30f;
        try
        {
            GameObject obj = new GameObject("Card");
            cs.DragCard card = obj.AddComponent<cs.DragCard>();
            card.targetPosition = new Vector3(100f, 0f, 0f);
            float fLast = 0f;
            for (int i = 0; i < 10; ++i)
            {
                obj.SendMessage("Update");
                float fX = obj.transform.position.x;
                // Each Update must advance at least 0.01 and never overshoot the target.
                Assert.InRange(fX, fLast + 0.01f, 100f);
                fLast = fX;
            }
            for (int i = 0; i < 110; ++i)
                obj.SendMessage("Update");
            // After 120 updates in all, x equals 100 to one decimal place.
            Assert.Equal(100f, obj.transform.position.x, 1);
        }
        finally
        {
            Time.deltaTime = fDelta;
        }
    }

    [Fact]
    public void SpriteGroup_FindsAddedSpriteByName()
    {
        cs.SpriteGroup group = ScriptableObject.CreateInstance<cs.SpriteGroup>();
        Sprite attack = new Sprite(), defend = new Sprite();
        group.AddSprite("Attack", attack);
        group.AddSprite("Defend", defend);
        Assert.Same(defend, group.FindSprite("Defend"));
        Assert.Same(attack, group.FindSprite("Attack"));
        // An unknown name gives null rather than throwing.
        Assert.Null(group.FindSprite("Heal"));
    }
}
