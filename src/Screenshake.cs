/*
 * Drives a screen shake by moving this object with a shared velocity that kicks add to and that
 * decays back toward rest each frame. Static fields hold the velocity and constants so any code
 * can call AddKick or addGrind without a reference. Each Update copies the inspector values into
 * those statics, then moves, applies pull, damping and any ongoing grind, in that order. Because
 * of ExecuteInEditMode this also runs in the editor.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Screenshake : MonoBehaviour
{
    [Range(-20, 20)]
    public float kickConst;
    [Range(-1, 2)]
    public float pullConst;
    [Range(-1, 1)]
    public float dampConst;
    [Range(0, 10)]
    public float returnConst;
    [Range(0, 100)]
    public float vectorCap;

    public static float kickConstant, pullConstant, damping, returnPower, vecCap;
    public static float curGrindLength;
    public static Vector2 currentVector;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ResetConstants();
        MoveCam();
        ApplyPull();
        ApplyDamping();
        ApplyGrind();
    }

    private void ResetConstants() {
        kickConstant = kickConst;
        pullConstant = pullConst;
        damping = dampConst;
        returnPower = returnConst;
        vecCap = vectorCap;
    }

    private void MoveCam() {
        transform.Translate(currentVector * Time.deltaTime);
        // Also drifts back toward the world origin, faster the farther away it is and the larger
        // returnPower is.
        transform.Translate(new Vector2(-transform.position.x, -transform.position.y) * Time.deltaTime * returnPower);
    }

    private void ApplyPull() {
        Vector2 pullVector = -currentVector * pullConstant;
        currentVector = currentVector + pullVector;
    }

    private void ApplyDamping() {
        // With pull 0.1 and damping 0.1 the velocity keeps 0.9 × 0.9 = 0.81 of itself per frame,
        // so the decay rate depends on frame rate.
        currentVector = currentVector * (1 - damping);
    }

    private void ApplyGrind()
    {
        if (curGrindLength > 0)
        {
            curGrindLength -= Time.deltaTime;
            float grindStrength = curGrindLength;
            if (grindStrength > .5f)
            {
                grindStrength = .5f;
            }
            // The integer Random.Range gives origins from -10 to 9 on each axis; kickConstant
            // enters here and again inside AddKick.
            AddKick(new Vector2(Random.Range(-10, 10), Random.Range(-10, 10)), .45f * kickConstant * grindStrength);
        }
    }

    public static void AddKick(Vector2 kickOrigin, float kickStrength) {
        // Pushes away from kickOrigin, scaled by the fourth root of its length: an origin of
        // length 16 gives 2 × kickStrength × kickConstant. A zero origin adds nothing.
        Vector2 addVector = Mathf.Pow(kickOrigin.magnitude, .25f) * -kickOrigin.normalized * kickStrength * kickConstant;
        currentVector = currentVector + addVector;
        if (currentVector.magnitude > vecCap) {
            currentVector = currentVector.normalized * vecCap;
        }
    }

    public static void addGrind(float newGrindLength)
    {
        // A shorter grind never cuts an ongoing longer one.
        if (newGrindLength > curGrindLength)
        {
            curGrindLength = newGrindLength;
        }
    }
}
