/*
 * Moves a UI cursor to the mouse on each GUI pass and shows GD's current mana beside it. Pickup
 * and Shoot add a quarter turn and a colour flash to the cursor image.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CustomCursor : MonoBehaviour
{
    private TMP_Text manaText;
    private Image image;
    private RectTransform imageRect;
    public Color highlightColor;
    public Color shootColor;
    public static CustomCursor shared;
    /// <summary>
    /// Running target angle in degrees. Pickup subtracts 90 and Shoot adds 90, so each tween turns
    /// a quarter from the total.
    /// </summary>
    float rot = 0;

    void Awake() {
        shared = this;
    }

    void Start()
    {
        manaText = GetComponentInChildren<TMP_Text>();
        image = GetComponentInChildren<Image>();
        imageRect = image.rectTransform;
    }

    void OnGUI()
    {
        transform.position = Input.mousePosition;
        manaText.text = GD.mana.ToString();
    }

    public void Pickup () {
        rot -= 90;
        AnimHelper.AnimateRectRot(imageRect, new Vector3(0, 0, rot), 0.3f);

        // Flashes to the highlight colour and back to white, taking 0.3 s in all.
        AnimHelper.AnimateColor(image, highlightColor, 0.15f, delegate {
            AnimHelper.AnimateColor(image, Color.white, 0.15f, delegate {
            });
        });

    }

    public void Shoot () {
        rot += 90;
        AnimHelper.AnimateRectRot(imageRect, new Vector3(0, 0, rot), 0.2f);

        AnimHelper.AnimateColor(image, shootColor, 0.1f, delegate {
            AnimHelper.AnimateColor(image, Color.white, 0.1f, delegate {
            });
        });
    }

    public void ChangeWind (float wind) {
        // Sets the same global shader value that PlayerContoller sets to 0.4 at start.
        Shader.SetGlobalFloat("_WindSpeed", wind);
    }

}
