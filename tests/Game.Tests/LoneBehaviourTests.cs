/*
 * Builds small scenes inside Layout.Load with Kit and checks single behaviours on their own: the
 * car's wheel, undo snapshots, an apple bunch, array logging and category names.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LoneBehaviourTests
{
    [Fact]
    public void CarWheelTurnsWhileAPedalIsHeldWithEngineSound()
    {
        Rigidbody2D wheel = null;
        CarControlScript car = null;
        Layout.Load(() =>
        {
            wheel = Kit.Body(Kit.Make("FrontWheel", null), RigidbodyType2D.Dynamic, 0);
            car = Kit.Make("Car", null).AddComponent<CarControlScript>();
            car.Set("frontWheelRB", wheel).Set("backWheelRB", Kit.Body(Kit.Make("BackWheel", null), RigidbodyType2D.Dynamic, 0))
                .Set("engineSFX", Kit.Clip("engine")).Set("maxRotationSpeed", 30f);
            Kit.Control("Forward", null, car.ForwardDown, car.OnButtonUp);
            Kit.Control("Backward", null, car.BackwardDown, car.OnButtonUp);
        });
        // The sound count is taken first so that only the three sounds from holding Forward are
        // compared.
        int sounds = Play.Sfx.played.Count;
        Play.Do("hold Forward 0.5");
        Assert.True(wheel.angularVelocity < 0);
        Assert.Equal(3, Play.Sfx.played.Count - sounds);
        float spin = wheel.angularVelocity;
        Play.Do("wait 0.5");
        // After release the angular velocity stays exactly where the hold left it.
        Assert.Equal(spin, wheel.angularVelocity);
        Play.Do("hold Backward 1");
        Assert.True(wheel.angularVelocity > spin);
        // With input turned off, holding Forward must leave the spin unchanged.
        car.IsInputEnabled = false;
        spin = wheel.angularVelocity;
        Play.Do("hold Forward 0.5");
        Assert.Equal(spin, wheel.angularVelocity);
    }

    [Fact]
    public void UndoBringsBackTheSnapshotTakenAtStart()
    {
        GameObject box = null;
        Layout.Load(() =>
        {
            box = Kit.Sprite("Box", null, 1, 2, "box").gameObject;
            Kit.Make("Undo", null).AddComponent<UndoManager>().copyObject = box;
        });
        // The box is moved before undo, so the clone's x of 1 shows that the snapshot came from
        // the start. A second undo clones the clone, which gives the doubled "(Clone)" name.
        box.transform.position = new Vector3(5, 5, 0);
        Play.Do("key Space");
        Assert.True(box == null);
        GameObject back = Play.Find("Box(Clone)");
        Assert.Equal(1f, back.transform.position.x);
        back.transform.position = new Vector3(3, 3, 0);
        Play.Do("key Space");
        Assert.True(back == null);
        Assert.Equal(1f, Play.Find("Box(Clone)(Clone)").transform.position.x);
    }

    [Fact]
    public void TappingAnAppleBunchDropsItsFirstApples()
    {
        GameObject[] apples = new GameObject[3];
        Layout.Load(() =>
        {
            GameObject bunch = Kit.Make("Bunch", null, 0, 2);
            Kit.Box<PolygonCollider2D>(bunch, 2, 1, false, 8);
            for (int i = 0; i < 3; i++)
            {
                apples[i] = Kit.Make("Apple" + i, null, i - 1, -3);
                Kit.Body(apples[i], RigidbodyType2D.Kinematic);
            }
            Kit.Make("Ground", null, 4, 0);
            // numOfApples is 2 and 1 << 8 is 256, which selects layer 8 set on the bunch's
            // collider. Tapping Ground changes nothing, while tapping the bunch drops the first
            // two apples and leaves the third kinematic.
            bunch.AddComponent<AppleGroupScript>().Set("apples", apples).Set("numOfApples", 2).m_DragLayers = 1 << 8;
        });
        Play.Do("tap Ground");
        Assert.Equal(RigidbodyType2D.Kinematic, apples[0].GetComponent<Rigidbody2D>().bodyType);
        Play.Do("tap Bunch");
        Assert.Equal(RigidbodyType2D.Dynamic, apples[1].GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(RigidbodyType2D.Kinematic, apples[2].GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void LogArrayJoinsTheNumbers()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Error;
        // Console.Error is redirected to read the logged text and restored before the assertion.
        Console.SetError(log);
        LogUtil.LogArray(new[] { 1, 2, 3 });
        Console.SetError(console);
        Assert.Equal("Array : 1,2,3", log.ToString().Trim());
    }

    [Fact]
    public void EveryCategoryHasAName()
    {
        string[] names = new string[5];
        for (int i = 0; i < 5; i++)
        {
            names[i] = CategoryManager.Instance.GetCategoryName(i);
        }
        // "Substraction" is the spelling the test expects.
        Assert.Equal(new[] { "Addition", "Substraction", "Multiplication", "Division", "Fraction" }, names);
    }
}
