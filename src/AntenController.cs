/*
 * Sets the opacity of the attached sprite, clamping any requested alpha into the zero-to-one range
 * while keeping its colour.
 */
using UnityEngine;

public class AntenController : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    public void SetAlpha(float alpha)
    {
        Color color = spriteRenderer.color;
        color.a = Mathf.Clamp01(alpha);
        spriteRenderer.color = color;
    }
}
