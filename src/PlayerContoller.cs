/*
 * Moves the player horizontally from raw axis input, animates running and turns the sprite toward
 * the movement direction. Any trigger contact sends the player back to the start point unless it
 * is at x 30 or beyond, which loads the clear scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerContoller : MonoBehaviour
{
    Rigidbody2D _rb2D;
    [SerializeField]
    float walkSpade;
    Vector3 walkVector;
    private Animator animator;
    private SpriteRenderer _spriteRenderer;
    private void Start()
    {
        transform.position = new Vector3(-10.0f, -0.8f, 0.0f); // 座標を指定
        _rb2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
        

    }
    private void FixedUpdate()
    {
        float InputHorizontal = Input.GetAxisRaw("Horizontal");
        // walkVector.y stays zero, so this overwrites any vertical velocity each physics step.
        walkVector.x = InputHorizontal * walkSpade;
        _rb2D.velocity = walkVector;
        animator.SetBool("Run", Mathf.Abs(InputHorizontal) > 0.01f);
        if (Mathf.Abs(InputHorizontal) > 0.1f)
        {
            // 左右に移動しているか
            _spriteRenderer.flipX = InputHorizontal < 0; // 左に移動中ならスプライトを反転
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {

        if (transform.position.x < 30)
        {
            transform.position = new Vector3(-10.0f, -0.8f, 0.0f);
        }
        else
        {
            Debug.Log("クリア");
            SceneManager.LoadScene("ClearScenes");
        }
    }
}
