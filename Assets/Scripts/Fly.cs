/*
 * Flies a rigidbody craft from keyboard input. Update samples a ground raycast and ramps the
 * throttle each frame, and FixedUpdate reads that shared state to apply thrust, lift, drag and
 * control torque. Torques drop to a tenth while grounded, and two extra boosts help take-off at
 * high throttle. Speed is copied into flySpeed each physics step.
 */
using UnityEngine;

public class Fly : MonoBehaviour
{
    [Header("Throttle")]
    public float maxThrottle = 100f;
    public float throttleAcceleration = 20f;
    public float throttleDeceleration = 30f;
    private float throttle = 0f;

    [Header("Flight Forces")]
    public float maxForwardForce = 2000f;
    public float liftCoefficient = 0.6f;
    public float dragCoefficient = 0.02f;
    public float frontalArea = 1.5f;
    public float airDensity = 1.225f;

    [Header("Control Torque")]
    public float pitchTorque = 35f;
    public float yawTorque = 25f;
    public float rollTorque = 40f;
    public float controlSmoothing = 3f;
    public float maxAngularVelocity = 1.5f;

    [Header("Ground Check")]
    public LayerMask groundLayer;
    public float groundCheckDistance = 1.2f;
    private bool isGrounded = false;

    private Rigidbody rb;
    public float flySpeed = 0f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        rb.mass = 10f;
        rb.drag = 0f;
        rb.angularDrag = 0.5f;
        // Copied once here, so later changes to maxAngularVelocity have no effect.
        rb.maxAngularVelocity = maxAngularVelocity;
    }

    void Update()
    {
        // --- Ground check ---
        Vector3 origin = transform.position + Vector3.down * 0.5f;
        // The ray starts half a unit below the pivot and reaches groundCheckDistance further, so
        // with defaults ground within 1.7 units below counts.
        isGrounded = Physics.Raycast(origin, Vector3.down, groundCheckDistance, groundLayer);

        // --- Throttle control ---
        if (Input.GetKey("t"))
            throttle = Mathf.Min(throttle + throttleAcceleration * Time.deltaTime, maxThrottle);
        if (Input.GetKey("g"))
            throttle = Mathf.Max(throttle - throttleDeceleration * Time.deltaTime, 0f);
    }

    float pitchInputSmoothed = 0f;
    float yawInputSmoothed = 0f;
    float rollInputSmoothed = 0f;
    void FixedUpdate()
    {
        // --- Forward thrust ---
        float throttleNormalized = throttle / maxThrottle;
        // Thrust scales linearly with throttle: at 50 of 100, 0.5 × 2000 = 1000 along the nose.
        Vector3 forwardForce = transform.forward * throttleNormalized * maxForwardForce;
        rb.AddForce(forwardForce, ForceMode.Force);

        // --- Lift & Drag ---
        float speed = rb.velocity.magnitude;
        flySpeed = speed;
        // Signed angle between nose and travel direction about the right axis; dividing by 45 maps
        // ±45° to ±1, so 22.5° gives 0.5.
        float angleOfAttack = Vector3.SignedAngle(transform.forward, rb.velocity.normalized, transform.right);
        float normalizedAoA = Mathf.Clamp(angleOfAttack / 45f, -1f, 1f);

        // --- Lift ---
        if (speed > 15f && normalizedAoA > 0f)
        {
            float liftMagnitude = liftCoefficient * normalizedAoA * airDensity * speed * speed * frontalArea;
            Vector3 liftForce = transform.up * liftMagnitude;
            rb.AddForce(liftForce, ForceMode.Force);
        }

        // --- Drag ---
        Vector3 dragForce = -rb.velocity.normalized * dragCoefficient * airDensity * speed * speed * frontalArea;
        rb.AddForce(dragForce, ForceMode.Force);

        // --- Control input ---
        float pitchInput = (Input.GetKey(KeyCode.UpArrow) || Input.GetKey("s")) ? 1f :
                         (Input.GetKey(KeyCode.DownArrow) || Input.GetKey("w")) ? -1f : 0f;
        float yawInput = (Input.GetKey(KeyCode.RightArrow) || Input.GetKey("d")) ? 1f :
                         (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey("a")) ? -1f : 0f;
        float rollInput = Input.GetKey("e") ? 1f :
                          Input.GetKey("q") ? -1f : 0f;

        // Each step moves the smoothed value a fraction fixedDeltaTime × controlSmoothing toward
        // the key value, 0.06 with a 0.02 s step.
        pitchInputSmoothed = Mathf.Lerp(pitchInputSmoothed, pitchInput, Time.fixedDeltaTime * controlSmoothing);
        yawInputSmoothed = Mathf.Lerp(yawInputSmoothed, yawInput, Time.fixedDeltaTime * controlSmoothing);
        rollInputSmoothed = Mathf.Lerp(rollInputSmoothed, rollInput, Time.fixedDeltaTime * controlSmoothing);

        // --- Torque with ground damping ---
        float torqueMultiplier = isGrounded ? 0.1f : 1f;

        Vector3 totalTorque = Vector3.zero;
        totalTorque += transform.right * pitchInputSmoothed * pitchTorque * torqueMultiplier;
        totalTorque += transform.up * yawInputSmoothed * yawTorque * torqueMultiplier;
        totalTorque += transform.forward * rollInputSmoothed * rollTorque * torqueMultiplier;

        rb.AddTorque(totalTorque, ForceMode.Force);
        
        //Take off
        if (isGrounded && throttle > 80f)
        {
            rb.AddTorque(transform.right * pitchInputSmoothed * pitchTorque * 0.5f, ForceMode.Force);
        }

        if (speed < 40f && throttle > 90f && pitchInputSmoothed > 0.5f)
        {
            // Add manual lift to force initial ascent
            rb.AddForce(transform.up * 1000f, ForceMode.Force);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("HIT SOMETHING: " + collision.gameObject.name);
    }
}
