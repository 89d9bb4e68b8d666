/*
 * Fits the camera and two background objects to the screen shape once, at start. Start divides the
 * screen width by the height and walks a rising chain of thresholds. The first band the ratio
 * falls into sets the camera position and gives bgCloth and background the same X and Y local
 * scale. Update is empty, so a later change of resolution or orientation is not picked up.
 */
using UnityEngine;

public class UICameraController : MonoBehaviour {

    // MAIN CAMERA OBJECT REFERENCE
    public GameObject mainCamera;

    // OBJECTS TO BE SCALED
    public GameObject bgCloth;
    /// <summary>
    /// Gets the same scale values as bgCloth in each branch that scales them, so the two stay
    /// matched.
    /// </summary>
    public GameObject background;

    // Use this for initialization
    void Start () {

        // CALCULATE ASPECT RATIO
        float screenAspect = (float)Screen.width / (float)Screen.height;

        // CHANGE CAMERA PROPERTIES BASED ON ASPECT RATIO
        // iPhoneX
        if (screenAspect < 1.01f) {
            // Ratios below 1.01 land here, such as a portrait 1080x1920 screen at 0.5625. This is
            // the only band that raises camera Y instead of setting Z, and both backgrounds keep
            // their editor scales.
            mainCamera.transform.position = new Vector3 (mainCamera.transform.position.x, 18.5f, mainCamera.transform.position.z);
        }
        // S2
        else if (screenAspect <= 1.25f) {
            // Covers ratios above 1.01 up to 1.25. A 1280x1024 screen gives exactly 1.25 and stops
            // here, because these tests use <=.
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 9f);
            // Only the Y scale changes in this band; X keeps its scene value.
            bgCloth.transform.localScale = new UnityEngine.Vector3 (bgCloth.transform.localScale.x, 0.42f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (background.transform.localScale.x, 0.42f, background.transform.localScale.z);
        }
        // s6
        else if (screenAspect <= 1.35f) {
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 9f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.31f, 0.42f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.31f, 0.42f, background.transform.localScale.z);
        }
        // plist
        else if (screenAspect <= 1.51f) {
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 7.5f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.29f, 0.35f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.29f, 0.35f, background.transform.localScale.z);
        }
        // i device in S6 mode
        else if (screenAspect <= 1.65f) { 
            // From here on, every band uses camera Z 6.75 and differs only in background scale.
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 6.75f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.28f, 0.32f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.28f, 0.32f, background.transform.localScale.z);
        }
        // i device in Plist
        else if (screenAspect <= 1.67f) { 
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 6.75f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.29f, 0.35f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.29f, 0.35f, background.transform.localScale.z);
        }
        // moto
        else if (screenAspect <= 1.71f) { 
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 6.75f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.30f, 0.32f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.30f, 0.32f, background.transform.localScale.z);
        }
        // ipad
        else if (screenAspect <= 1.7791667f) { 
            // A 1920x1080 screen gives 1.7778, just under this threshold, so it gets a scale of
            // 0.31 by 0.35.
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 6.75f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.31f, 0.35f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.31f, 0.35f, background.transform.localScale.z);
        }
        // iPhone7 and other  default localscales
        else { 
            // Anything wider than 1.7791667 falls through to here, for example 2160x1080 at 2.0. A
            // zero height makes the ratio infinite or NaN, and both fail every comparison above,
            // so they also end here.
            mainCamera.transform.position = new UnityEngine.Vector3 (mainCamera.transform.position.x, mainCamera.transform.position.y, 6.75f);
            bgCloth.transform.localScale = new UnityEngine.Vector3 (0.33f, 0.31f, bgCloth.transform.localScale.z);
            background.transform.localScale = new UnityEngine.Vector3 (0.33f, 0.31f, background.transform.localScale.z);
        }
    }
    // Update is called once per frame
    void Update () {
		
    }
}
