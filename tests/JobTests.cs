using System;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static void Play(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Player.Step(1 / 60f);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void J1_IntroFliesTheCarriageInThenActivatesItsItems()
    {
        Player.Clear();
        GameObject carriage = null, item = null;
        var start = new Vector3(0, 4, -20);
        var itemScale = new Vector3(2, 2, 2);
        Player.Load(() =>
        {
            carriage = new GameObject("carriage");
            carriage.transform.position = start;
            var camera = new GameObject("camera", typeof(Camera), typeof(scr_orbitCamera)) { tag = "MainCamera" };
            camera.transform.parent = carriage.transform;
            new GameObject("gestures", typeof(IT_Gesture));
            item = new GameObject("item", typeof(scr_scaleOnEnable));
            item.GetComponent<scr_scaleOnEnable>().startScale = itemScale;
            item.SetActive(false);
            new GameObject("intro", typeof(scr_activateOnIntroDone)).GetComponent<scr_activateOnIntroDone>().gameObjects = new[] { item };
        });

        Play(2);
        Near(start, carriage.transform.position);
        Assert.False(item.activeSelf);

        Play(5);
        Near(new Vector3(0, 1.3f, -8.7f), carriage.transform.position);
        Assert.Equal(340, carriage.transform.eulerAngles.z, 2);
        Assert.True(item.activeSelf);
        Near(itemScale, item.transform.localScale);
    }
}
