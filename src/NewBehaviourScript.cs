/*
 * Each frame prints a message when the mouse is over the screen rectangle spanned by this object's
 * renderer bounds. It also swings the object along world x around its starting position.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

    private Vector3 initPos;

    private void Start()
    {
        initPos = transform.position;
    }

    private void Update()
    {
        //==================如果你的Cube只有renderer,没有其他任何东西
        Renderer renderer = GetComponent<Renderer>();
        Bounds b = renderer.bounds;

        // Only b.min and b.max are projected, so the rectangle spans those two screen points, not
        // the full projected box.
        Vector3 screenMin = Camera.main.WorldToScreenPoint(b.min);
        Vector3 screenMax = Camera.main.WorldToScreenPoint(b.max);

        Rect screenRect = Rect.MinMaxRect(screenMin.x, screenMin.y, screenMax.x, screenMax.y);

        if (screenRect.Contains(Input.mousePosition))
        {
            print("This is Cube");
        }


        float speed = 5f;
        // PingPong over 0..10 minus 5 moves x between -5 and 5 around initPos.
        float swing = Mathf.PingPong(Time.time * speed, 10);

        transform.position = initPos + Vector3.right * (swing - 5);


    }

}
