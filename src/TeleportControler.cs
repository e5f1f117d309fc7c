/*
 * On trigger entry, fades the linked sprite over two seconds, advances the shared exit counter
 * when the stage is unaltered or resets it otherwise, then has the IhenControler on the assigned
 * object reroll the stage. Once the counter reaches 8 with an unaltered stage, this object
 * deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class TeleportControler : MonoBehaviour
{
    [SerializeField]
    GameObject tereportfalse;
    private IhenControler ihenController;
    public AntenController targetTransparency;

    private void Start()
    {
        // The assigned object must carry an IhenControler, since OnTriggerEnter2D calls it without
        // a check.
        ihenController = tereportfalse.GetComponent<IhenControler>();
    }
    public IEnumerator FadeOut(float duration)
    {
        float elapsed = 0f;
        while (elapsed < duration)
        {
            float newAlpha = Mathf.Lerp(1f, 0f, elapsed / duration);
            targetTransparency.SetAlpha(newAlpha);
            elapsed += Time.deltaTime;
            yield return null;
        }
        targetTransparency.SetAlpha(0f);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        StartCoroutine(FadeOut(2f));

        if (IhenControler.normal == 1)
        {
            if (IhenControler.exit < 8)
            {
                IhenControler.exit++;
            }
        }
        else
        {
            IhenControler.exit = 0;
        }
        ihenController.IhenGenerate();
    }
    void Update()
    {
        if (IhenControler.exit == 8 && IhenControler.normal == 1)
        {
            gameObject.SetActive(false);
        }

    }
}
