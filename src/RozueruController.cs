/*
 * Cycles the sprite's hue at full saturation and brightness, advancing span degrees per second and
 * wrapping to zero once a full turn is reached.
 */
using UnityEngine;

public class RozueruController : MonoBehaviour
{
    [SerializeField]
    private float span;
    private SpriteRenderer P_SpriteRenderer;
    [SerializeField]
    private float Hue; //　色相（H）

    private void Start()
    {
        P_SpriteRenderer = GetComponent<SpriteRenderer>();
    }
    public void Gaming()
    {
        Hue += (1f / 360f) * Time.deltaTime * span; // 色相を更新
        P_SpriteRenderer.color = Color.HSVToRGB(Hue, 1f, 1f); // この色

        if (Hue >= 1f) // 色相を0から1の自然になるようにしています
        {
            Hue = 0f;
        }
    }
    private void Update()
    {
        
        Gaming();
    }
}
