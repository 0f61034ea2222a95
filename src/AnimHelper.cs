/*
 * Runs tweens and delays as coroutines on one scene instance, so every static call needs Awake to
 * have run first. Each public Animate, Fade or Delay call starts a private coroutine that steps a
 * value from its current state toward a target once per frame, snaps to the exact target, then
 * invokes the optional callback. The Task variants complete a TaskCompletionSource from that
 * callback so callers can await a tween. Progress uses Time.deltaTime, and delays use
 * WaitForSeconds, so both stand still while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimHelper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The last instance to wake wins, and its coroutines stop if its GameObject is
    /// disabled or destroyed.
    /// </summary>
    public static AnimHelper instance;
    public delegate void Del();
    public static Del DelMethod;

    void Awake () {
        instance = this;
    }

    /// <summary>
    /// A stopped tween neither snaps to its target nor runs its callback.
    /// </summary>
    public static void Cancel (Coroutine co) {
        instance.StopCoroutine(co);
    }

    /// <summary>
    /// Only this method and AnimatePositionLinear return an Anim handle. The other Animate methods
    /// give no way to cancel.
    /// </summary>
    public static Anim AnimatePosition (GameObject go, Vector3 end, float seconds, Del callback = null) {
        return new Anim(instance.StartCoroutine(MoveTo(go, end, seconds, callback)));
    }

    public static Anim AnimatePositionLinear (GameObject go, Vector3 end, float seconds, Del callback = null)
    {
        return new Anim(instance.StartCoroutine(MoveToLinear(go, end, seconds, callback)));
    }

    public static System.Threading.Tasks.Task MoveToTask (GameObject go, Vector3 end, float seconds) {
        var t = new System.Threading.Tasks.TaskCompletionSource<int>();
        // The task completes on the main thread after the final snap. It stays incomplete if the
        // coroutine is stopped before it ends.
        AnimatePosition(go, end, seconds, () => { t.SetResult(1); } );
        return t.Task;
    }

    private static IEnumerator MoveTo(GameObject go, Vector3 end, float seconds, Del callback) {
        // The start is read at call time, because StartCoroutine runs the body up to the first
        // yield immediately.
        Vector3 start = go.transform.position;

        float t = 0;
        // t grows by deltaTime/seconds before each write, and the loop ends on the first frame t
        // passes 1. For 0.5 s at 60 fps that is about 30 frames, with SmoothStep easing both ends
        // and clamping t above 1 to 1.
        while (t <= 1) {
            t += Time.deltaTime / seconds;
            go.transform.position = Vector3.Lerp(start, end, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        // Writes end directly so the final value does not depend on the last lerp's arithmetic.
        go.transform.position = end;
        if (callback != null) callback();
    }

    /// <summary>
    /// Same loop as MoveTo, but it lerps on raw t for constant speed. A t above 1 is clamped by
    /// Vector3.Lerp.
    /// </summary>
    private static IEnumerator MoveToLinear(GameObject go, Vector3 end, float seconds, Del callback)
    {
        Vector3 start = go.transform.position;

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            go.transform.position = Vector3.Lerp(start, end, t);
            yield return null;
        }

        go.transform.position = end;
        if (callback != null) callback();
    }

    public static void AnimateAnchorPosition(RectTransform rt, Vector3 end, float seconds, Del callback = null)
    {
        instance.StartCoroutine(MoveAnchorTo(rt, end, seconds, callback));
    }

    private static IEnumerator MoveAnchorTo(RectTransform rt, Vector3 end, float seconds, Del callback)
    {
        // anchoredPosition is a Vector2, so the z of end is dropped on assignment.
        Vector3 start = rt.anchoredPosition;

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            rt.anchoredPosition = Vector3.Lerp(start, end, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        rt.anchoredPosition = end;
        if (callback != null) callback();
    }

    public static void AnimateRectRot(RectTransform rt, Vector3 end, float seconds, Del callback = null)
    {
        instance.StartCoroutine(RectRotTo(rt, end, seconds, callback));
    }

    private static IEnumerator RectRotTo(RectTransform rt, Vector3 end, float seconds, Del callback)
    {
        Quaternion start = rt.rotation;
        // end is read as Euler angles in degrees and converted once. The tween sets world
        // rotation, not local.
        Quaternion endQ = Quaternion.Euler(end);

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            rt.rotation = Quaternion.Lerp(start, endQ, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        rt.rotation = endQ;
        if (callback != null) callback();
    }

    public static void AnimateFloat(Material mat, string key, float end, float seconds, Del callback = null)
    {
        instance.StartCoroutine(ChangeFloatTo(mat, key, end, seconds, callback));
    }

    private static IEnumerator ChangeFloatTo(Material mat, string key, float end, float seconds, Del callback)
    {
        // Starts from the material's current value for key. Every renderer sharing this material
        // sees each step.
        float start = mat.GetFloat(key);

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            mat.SetFloat(key, Mathf.Lerp(start, end, Mathf.SmoothStep(0, 1, t)));
            yield return null;
        }

        mat.SetFloat(key, end);
        if (callback != null) callback();
    }

    public static void AnimateRotation(GameObject go, Vector3 end, float seconds, Del callback = null)
    {
        instance.StartCoroutine(RotateTo(go, end, seconds, callback));
    }

    public static System.Threading.Tasks.Task RotateToTask(GameObject go, Vector3 end, float seconds)
    {
        var t = new System.Threading.Tasks.TaskCompletionSource<int>();
        AnimateRotation(go, end, seconds, () => { t.SetResult(1); });
        return t.Task;
    }

    private static IEnumerator RotateTo(GameObject go, Vector3 end, float seconds, Del callback)
    {
        Quaternion start = go.transform.rotation;
        Quaternion endQ = Quaternion.Euler(end);

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            go.transform.rotation = Quaternion.Lerp(start, endQ, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        go.transform.rotation = endQ;
        if (callback != null) callback();
    }

    public static void AnimateScale(GameObject go, Vector3 end, float seconds, Del callback = null)
    {
        instance.StartCoroutine(ScaleTo(go, end, seconds, callback));
    }

    public static System.Threading.Tasks.Task ScaleToTask (GameObject go, Vector3 end, float seconds)
    {
        var t = new System.Threading.Tasks.TaskCompletionSource<int>();
        AnimateScale(go, end, seconds, () => { t.SetResult(1); });
        return t.Task;
    }

    private static IEnumerator ScaleTo(GameObject go, Vector3 end, float seconds, Del callback)
    {
        // Tweens localScale, so the size on screen also depends on the parent's scale.
        Vector3 start = go.transform.localScale;

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            go.transform.localScale = Vector3.Lerp(start, end, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        go.transform.localScale = end;
        if (callback != null) callback();
    }
    public static void AnimateColor(Image image, Color end, float seconds, Del callback = null)
    {
        instance.StartCoroutine(ColorTo(image, end, seconds, callback));
    }

    private static IEnumerator ColorTo(Image image, Color end, float seconds, Del callback)
    {
        Color start = image.color;

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            image.color = Color.Lerp(start, end, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        image.color = end;
        if (callback != null) callback();
    }

    public static void FadeIn(CanvasGroup cg, float seconds, Del callback = null)
    {
        // Always restarts from transparent and turns on the Canvas on the same object, so a
        // half-visible group first jumps to 0.
        cg.alpha = 0;
        cg.GetComponent<Canvas>().enabled = true;
        instance.StartCoroutine(FadeTo(cg, 1, seconds, callback));
    }

    public static System.Threading.Tasks.Task FadeInTask (CanvasGroup cg, float seconds) {
        var t = new System.Threading.Tasks.TaskCompletionSource<int>();
        FadeIn(cg, seconds, () => { t.SetResult(1); });
        return t.Task;
    }

    public static void FadeOut(CanvasGroup cg, float seconds, Del callback = null)
    {
        // Always starts from fully opaque, whatever the current alpha.
        cg.alpha = 1;
        instance.StartCoroutine(FadeTo(cg, 0, seconds, callback));
    }

    public static System.Threading.Tasks.Task FadeOutTask(CanvasGroup cg, float seconds)
    {
        var t = new System.Threading.Tasks.TaskCompletionSource<int>();
        FadeOut(cg, seconds, () => { t.SetResult(1); });
        return t.Task;
    }

    private static IEnumerator FadeTo(CanvasGroup cg, float end, float seconds, Del callback)
    {
        float start = cg.alpha;

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / seconds;
            cg.alpha = Mathf.Lerp(start, end, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        cg.alpha = end;

        // Only a fade to exactly 0 disables the Canvas. Fades to 1 leave it enabled.
        if (end == 0)
        {
            cg.GetComponent<Canvas>().enabled = false;
        }

        if (callback != null) callback();
    }

    public static void Delay(float seconds, Del callback = null) {
        instance.StartCoroutine(DelayTo(seconds, callback));
    }

    private static IEnumerator DelayTo (float seconds, Del callback) {
        // The callback runs on the first frame after the scaled delay has passed.
        yield return new WaitForSeconds(seconds);
        if (callback != null) callback();
    }
}

/// <summary>
/// Holds one started coroutine so its tween can be stopped later through the shared AnimHelper
/// instance.
/// </summary>
public class Anim {
    Coroutine co;
    public Anim(Coroutine co) {
        this.co = co;
    }

    public void Cancel () {
        AnimHelper.instance.StopCoroutine(co);
    }
}
