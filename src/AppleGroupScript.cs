/*
 * Holds a group of apples until the player clicks the group's own PolygonCollider2D. It then
 * switches the first numOfApples apples to Dynamic bodies so physics makes them fall.
 */
using UnityEngine;

public class AppleGroupScript : MonoBehaviour
{
    [SerializeField] private int numOfApples = 1;
    public int NumOfApples
    {
        get { return numOfApples; }
        set { numOfApples = value; }
    }

    public LayerMask m_DragLayers;
    [SerializeField] private GameObject[] apples;
    PolygonCollider2D polyCollider;
    // Start is called before the first frame update
    private void Start()
    {
        polyCollider = GetComponent<PolygonCollider2D>();


    }

    // Update is called once per frame
    private void Update()
    {
        Vector2 mouse_world_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            // Only colliders on m_DragLayers are tested, and a click that hits nothing ends this
            // frame's work.
            Collider2D collider = Physics2D.OverlapPoint(mouse_world_pos, m_DragLayers);
            if (!collider)

                return;
            if (collider == polyCollider) {
                // numOfApples must not exceed the length of apples, or the loop indexes past the
                // array.
                for (int i = 0; i < numOfApples; ++i) {
                    apples[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                }
            }
        }
    }
}
