/*
 * Turns left-button mouse drags into an orbit around the world Y axis, with the object always
 * facing center. Horizontal drag feeds a spin speed that decays each frame. Vertical drag feeds a
 * height velocity (posMove), which fades near the height limits through two curves built in Start.
 * The orbit radius shrinks as the object climbs, and the final height is clamped to
 * minHeight..maxHeight.
 */
using UnityEngine;

public class CamControl : MonoBehaviour {

    public float radius = 3;        
    public Transform Target;            
    public Vector3 center;          
    private float angle = 80;
    private float angleSpeed;

    private AnimationCurve  crvHeight;  
    private AnimationCurve crvLower;    

    private float heightRate;

    public float maxHeight = 3;      
    public float minHeight = 0.5f;   

    Vector3 posMove;

    private void Start()
    {

        // heightRate is the midpoint of the height range. With the defaults 0.5 and 3 it is 1.75,
        // which puts crvHeight's keys at y 0.5, 1.25 and 3 and crvLower's keys at y 0.5, 2.25 and
        // 3.
        heightRate = (maxHeight + minHeight) * .5f;

        crvHeight = new AnimationCurve(new Keyframe(minHeight,1f),
            new Keyframe(maxHeight-heightRate, 1),new Keyframe(maxHeight, 0));
        crvLower = new AnimationCurve(new Keyframe(minHeight,0f),new Keyframe(minHeight+heightRate, 1f),
            new Keyframe( maxHeight, 1));
    }

    private void Update()
    {
        float heightFactor = crvHeight.Evaluate(transform.position.y);   
        float lowerFactor = crvLower.Evaluate( transform.position.y);

        if (Input.GetMouseButton(0))
        {
            // Dragging down raises the object, scaled by heightFactor, which reaches 0 at
            // maxHeight. Dragging up lowers it, scaled by lowerFactor, which reaches 0 at
            // minHeight.
            if (Input.GetAxis("Mouse Y") < 0)
            {
                posMove.y -= Input.GetAxis("Mouse Y") * heightFactor;
            }
            else
            {
                posMove.y-= Input.GetAxis("Mouse Y") * lowerFactor;
            }

            // This reduces to subtracting 50 times Mouse X.
            angleSpeed -= Mathf.Abs(Mathf.Pow(Input.GetAxis("Mouse X"), 1)) * Mathf.Sign(Input.GetAxis("Mouse X")) * 50;
        }

        if (Input.GetMouseButtonUp(0))
        {
        }

        angleSpeed = Mathf.Lerp(angleSpeed, 0, Time.deltaTime * 5);
        angle += angleSpeed * Time.deltaTime;

        float orbitRadius;

        // High up, heightFactor falls toward 0, so the radius shrinks toward radius/2.
        orbitRadius = Mathf.Lerp(radius * .5f, radius, heightFactor);

        // The circle is centered on the world origin, not on center.
        Vector2 pos = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad) * (orbitRadius), Mathf.Sin(angle * Mathf.Deg2Rad) * (orbitRadius));

        float x = pos.x;
        float z = pos.y;

        transform.position = new Vector3(x, transform.position.y, z);

        posMove = Vector3.Lerp(posMove,Vector3.zero,Time.deltaTime*5);

        if (posMove.y > 0)
        {
            if (transform.position.y > maxHeight-heightRate)
            {
                posMove.y = Mathf.Lerp(posMove.y,0,(1-heightFactor));
            }
        }

        transform.Translate(posMove*Time.deltaTime,Space.World);    
        float limit = Mathf.Clamp(transform.position.y, minHeight,maxHeight);
        transform.position = new Vector3(transform.position.x,limit,transform.position.z);
        transform.LookAt(center);
    }
}
