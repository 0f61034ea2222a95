/*
 * Loads the Gameplay scene and drives fixed frames to check that AnimHelper's animations reach
 * their targets, that each completion callback runs once, and that a cancelled animation or
 * coroutine stops where it was. The Task-returning helpers are checked for completion after
 * running a little longer than their duration. A second test sets single components of position,
 * scale, rotation, velocity and alpha through extension methods, and checks that the other
 * components keep their values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 18: the helpers that the scripts share, on the Gameplay scene's AnimHelper.</summary>
public class HelperTests
{
    /// <summary>
    /// Adds one entry each time the coroutine resumes, so a count that stays the same after
    /// cancelling shows the coroutine is no longer stepped.
    /// </summary>
    static IEnumerator Frames(List<int> seen)
    {
        while (true) {
            seen.Add(1);
            yield return null;
        }
    }

    [Fact]
    public void AnimHelperAnimatesEachKindAndCancels()
    {
        Game.Load("Gameplay");
        Game.Run(Game.Frame);
        GameObject eased = new GameObject("Eased"), linear = new GameObject("Linear"), cancelled = new GameObject("Cancelled");
        GameObject ui = new GameObject("Panel", typeof(RectTransform), typeof(Canvas), typeof(CanvasGroup), typeof(Image));
        RectTransform rt = (RectTransform)ui.transform;
        Material mat = new Material("Mat");
        int done = 0;
        AnimHelper.Del count = () => done++;
        AnimHelper.AnimatePosition(eased, new Vector3(4, 0, 0), 0.4f, count);
        AnimHelper.AnimatePositionLinear(linear, new Vector3(4, 0, 0), 0.4f, count);
        AnimHelper.AnimateAnchorPosition(rt, new Vector3(3, 5, 9), 0.4f, count);
        AnimHelper.AnimateRectRot(rt, new Vector3(0, 0, 90), 0.4f, count);
        AnimHelper.AnimateFloat(mat, "_X", 2, 0.4f, count);
        AnimHelper.AnimateColor(ui.GetComponent<Image>(), new Color(1, 0, 0, 1), 0.4f, count);
        AnimHelper.FadeOut(ui.GetComponent<CanvasGroup>(), 0.4f, count);
        AnimHelper.Delay(0.4f, count);
        Anim stopped = AnimHelper.AnimatePosition(cancelled, new Vector3(4, 0, 0), 0.4f, count);
        List<int> seen = new List<int>();
        Coroutine frames = AnimHelper.instance.StartCoroutine(Frames(seen));
        // Six frames run here; the expected values equal 4 × 7/24 ≈ 1.17 for the linear move and 4
        // × SmoothStep(0, 1, 7/24) ≈ 0.82 for the eased one.
        Game.Run(0.1f);
        Assert.Equal(0.82, eased.transform.position.x, 2);
        Assert.Equal(1.17, linear.transform.position.x, 2);
        stopped.Cancel();
        AnimHelper.Cancel(frames);
        int framesSeen = seen.Count;
        Game.Run(0.4f);
        // Nine calls were given the count callback, but only eight completions are expected,
        // because the cancelled move's callback must never fire.
        Assert.Equal(8, done);
        Assert.Equal(framesSeen, seen.Count);
        Assert.Equal(0.82, cancelled.transform.position.x, 2);
        Assert.Equal((4f, 4f), (eased.transform.position.x, linear.transform.position.x));
        // anchoredPosition sets only x and y, so localPosition.z stays 0 even though the target's
        // z was 9.
        Assert.Equal((3f, 5f, 0f), (rt.anchoredPosition.x, rt.anchoredPosition.y, rt.localPosition.z));
        Assert.Equal(90, rt.eulerAngles.z, 3);
        Assert.Equal(2, mat.GetFloat("_X"));
        Assert.Equal(new Color(1, 0, 0, 1), ui.GetComponent<Image>().color);
        Assert.False(ui.GetComponent<Canvas>().enabled);
        Assert.Equal(0, ui.GetComponent<CanvasGroup>().alpha);

        var tasks = new[] {
            AnimHelper.MoveToTask(eased, Vector3.zero, 0.2f), AnimHelper.RotateToTask(eased, new Vector3(0, 90, 0), 0.2f),
            AnimHelper.ScaleToTask(eased, new Vector3(2, 2, 2), 0.2f), AnimHelper.FadeInTask(ui.GetComponent<CanvasGroup>(), 0.2f) };
        // This is checked before any frame runs, so FadeInTask must turn the Canvas back on as
        // soon as it is called.
        Assert.True(ui.GetComponent<Canvas>().enabled);
        Game.Run(0.25f);
        Assert.All(tasks, t => Assert.True(t.IsCompleted));
        Assert.Equal((0f, 90f, 2f, 1f), (eased.transform.position.x, (float)System.Math.Round(eased.transform.eulerAngles.y, 3), eased.transform.localScale.y, ui.GetComponent<CanvasGroup>().alpha));
        System.Threading.Tasks.Task fade = AnimHelper.FadeOutTask(ui.GetComponent<CanvasGroup>(), 0.2f);
        Game.Run(0.25f);
        Assert.True(fade.IsCompleted);
    }

    [Fact]
    public void ExtensionsSetOneComponentAndKeepTheRest()
    {
        Game.Load("Gameplay");
        Transform t = new GameObject("Thing").transform;
        Transform child = new GameObject("Child").transform;
        t.position = new Vector3(1, 2, 3);
        child.parent = t;
        t.SetX(5); t.SetY(6); t.SetZ(7);
        child.SetLocalY(1);
        t.SetScaleX(2); t.SetScaleY(3); t.SetScaleZ(4);
        t.SetRotX(10); t.SetRotY(20); t.SetRotZ(-90);
        // The child keeps its world position (0, 0, 0) when parented to t at (1, 2, 3), so its
        // local position becomes (-1, -2, -3). After t moves to (5, 6, 7) and the child's local y
        // is set to 1, it sits at (4, 7, 4). A z rotation of -90 reads back as 270 because
        // eulerAngles wraps into [0, 360).
        Assert.Equal("(5, 6, 7) (4, 7, 4) (2, 3, 4) (10, 20, 270)", t.position + " " + child.position + " " + t.localScale + " " + t.eulerAngles);

        Rigidbody2D rb = t.gameObject.AddComponent<Rigidbody2D>();
        rb.SetVelocityX(12);
        rb.SetVelocityY(-3);
        rb.ClampX(8);
        Assert.Equal("(8, -3)", rb.velocity.ToString());
        rb.ClampX(-1, 2);
        Assert.Equal("(2, -3)", rb.velocity.ToString());

        SpriteRenderer sr = t.gameObject.AddComponent<SpriteRenderer>();
        sr.color = new Color(0.2f, 0.4f, 0.6f, 1);
        sr.SetAlpha(0.5f);
        Text text = t.gameObject.AddComponent<Text>();
        text.color = new Color(0.2f, 0.4f, 0.6f, 1);
        text.SetAlpha(0.25f);
        Assert.Equal((new Color(0.2f, 0.4f, 0.6f, 0.5f), new Color(0.2f, 0.4f, 0.6f, 0.25f)), (sr.color, text.color));

        List<int> list = new List<int> { 1, 2, 3 };
        // With 200 draws from three items, all three are expected to appear; if each pick is
        // uniform, the chance of missing one is about 3 × (2/3)^200.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 200).Select(i => list.RandomItem()).Distinct().OrderBy(i => i));
    }
}
