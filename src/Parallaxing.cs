/*
 * Shifts each background layer along x against the camera's horizontal movement, scaled by the
 * layer's negated z, easing toward that target with Lerp.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour
{
    public float smoothing = 1f; //How smooth the parallax effect is, has to be above 0
    public Transform[] backgrounds;

    float[] parallaxScales; //Proportion for the movement speed of the backgrounds

    Transform cam;
    Vector3 previousCamPos;

    void Awake()
    {
        cam = Camera.main.transform;
    }

    void Start()
    {
        previousCamPos = cam.position;
        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // A layer at z = -2 gets scale 2 and moves opposite the camera; a layer at z = 3 gets
            // -3 and moves the same way as the camera.
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }
    }

    void Update()
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];
            float newBackXPos = backgrounds[i].position.x + parallax;
            Vector3 backgroundTargetPos = new Vector3(newBackXPos, backgrounds[i].position.y, backgrounds[i].position.z);
            // Vector3.Lerp clamps t to [0,1]; with smoothing 1 at 0.016 s per frame, each frame
            // closes 1.6% of the gap.
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
        }
        // Stored after the loop, so every layer uses the same camera delta this frame.
        previousCamPos = cam.position;
    }
}
