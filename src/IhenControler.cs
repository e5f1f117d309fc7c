/*
 * Keeps a shared exit counter and, on each trigger entry, randomly alters at most one stage
 * sprite. The static normal and exit fields are also changed by other components. Entry starts a
 * two-second fade, advances or resets the counter, then rerolls; Update shows the counter as a
 * sprite and clears alterations whenever it is zero.
 */
using System.Collections;
using UnityEngine;

public class IhenControler : MonoBehaviour
{
    [SerializeField]
    private Sprite[] exitNum;
    [SerializeField]
    private GameObject exitNumber;
    private SpriteRenderer num_SpriteRenderer;
    public GameObject[] stage;  // 変化させたいステージ要素を登録する
    public static int normal = 1, exit = 0;
    public AntenController targetTransparency;

    private void Start()
    {
        Debug.Log(stage[0].layer);
        num_SpriteRenderer = exitNumber.GetComponent<SpriteRenderer>();
    }
    /// <summary>
    /// Restores every element that IhenGenerate can change, so at most one alteration is active
    /// after each roll.
    /// </summary>
    public void Delet()
    {
        stage[0].GetComponent<SpriteRenderer>().sortingOrder = 0;
        stage[2].GetComponent<SpriteRenderer>().flipY = false;
        stage[3].GetComponent<SpriteRenderer>().flipY = false;
        stage[4].GetComponent<SpriteRenderer>().flipY = false;
        stage[5].GetComponent<SpriteRenderer>().flipY = false;
    }
    public void IhenGenerate()
    {
        Delet();

        // While the counter is zero no oddity is rolled and normal keeps its previous value.
        if (exit != 0)
        {
            // Range(0, 2) returns 0 or 1, so half the time normal becomes 0 and one alteration is
            // applied below.
            normal = Random.Range(0, 2);

            if (normal == 0)
            {
                // Range(1, 6) excludes 6, so cases 1 to 5 are equally likely; stage[1] is never
                // altered here.
                switch (Random.Range(1, 6))
                {
                    case 1:
                        stage[0].GetComponent<SpriteRenderer>().sortingOrder = 4;
                        break;
                    case 2:
                        stage[2].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                    case 3:
                        stage[3].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                    case 4:
                        stage[4].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                    case 5:
                        stage[5].GetComponent<SpriteRenderer>().flipY = true;
                        break;
                }

            }
        }
    }
     public IEnumerator FadeOut(float duration)
    {
        float elapsed = 0f;
        while (elapsed < duration)
        {
            // For a duration of 2, an elapsed of 0.5 gives alpha 0.75.
            float newAlpha = Mathf.Lerp(1f, 0f, elapsed / duration);
            targetTransparency.SetAlpha(newAlpha);
            elapsed += Time.deltaTime;
            yield return null;
        }
        targetTransparency.SetAlpha(0f);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        StartCoroutine(FadeOut(2f));

            if (normal == 0)
            {
                // Capped at 8, so exitNum[exit] in Update needs exitNum to hold at least nine
                // sprites.
                if (exit < 8)
                {
                    exit++;
                }
            }
            else
            {
                exit = 0;
                stage[1].gameObject.SetActive(true);
            }

            IhenGenerate();
    }
    private void Update()
    {
        num_SpriteRenderer.sprite = exitNum[exit];

        if (exit == 0)
        {
            Delet();
            normal = 1;
        }

    }
}
