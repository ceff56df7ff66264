/*
 * Drives an AI car toward currentWaypoint with four WheelColliders. Each physics step steers the
 * front wheels at the waypoint, derives a speed cap from maxSpeed, a brake-zone trigger flag and
 * throttled forward raycasts, applies rear motor or brake torque, then copies collider poses onto
 * the wheel meshes. Entering the targeted waypoint's trigger picks a random neighbour; a dead end
 * hands the car to TrafficManager for removal.
 */
using UnityEngine;

public class CivilianCar : MonoBehaviour
{
    [HideInInspector]
    public Waypoint currentWaypoint;
    [Header("Wheels")]
    [SerializeField]
    Transform FL_Wheel;
    [SerializeField]
    Transform FR_Wheel;
    [SerializeField]
    Transform RL_Wheel;
    [SerializeField]
    Transform RR_Wheel;
    [Header("Wheel Colliders")]
    [SerializeField]
    WheelCollider FL_WheelCollider;
    [SerializeField]
    WheelCollider FR_WheelCollider;
    [SerializeField]
    WheelCollider RL_WheelCollider;
    [SerializeField]
    WheelCollider RR_WheelCollider;
    /// <summary>
    /// Cap on rigidbody speed in units per second before the zone factors below scale it.
    /// </summary>
    [SerializeField]
    float maxSpeed = 10;
    [SerializeField]
    float motor = 500;
    [SerializeField]
    float brake = 1000;
    [SerializeField]
    float maxSteering = 40;
    [SerializeField]
    bool destroyOnStuck = true;
    [SerializeField]
    float destroyOnStuckTime = 15;
    /// <summary>
    /// Length of the forward ray; hits past stopRange but within it halve the cap.
    /// </summary>
    [SerializeField]
    float dangerousZoneRange = 10;
    [SerializeField]
    float stopRange = 5;
    bool inBrakeZone;
    bool inDangerous;
    bool inStopRange;
    float nextcastTime;
    /// <summary>
    /// Random interval of 0.5 to 1.5 seconds, picked once per car so cars spread their raycasts
    /// over different steps.
    /// </summary>
    float castDelay;
    Rigidbody rb;
    BoxCollider box;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        box = GetComponentInChildren<BoxCollider>();
        castDelay = Random.Range(0.5F, 1.5F);
        nextcastTime = Time.time + castDelay;
    }

    void FixedUpdate()
    {
        RayTrace();
        if (currentWaypoint == null)
        {
            Debug.LogError("ERROR", gameObject);
            Debug.Break();
        }
        Vector3 dir = currentWaypoint.transform.position - transform.position;

        // Unsigned angle to the waypoint, clamped to maxSteering and signed by the dot product
        // with the right vector: a waypoint 60 degrees to the left gives -40 with the default cap.
        float angle = Mathf.Min(Vector3.Angle(transform.forward, dir), maxSteering);
        if (Vector3.Dot(transform.right, dir) < 0)
        {
            angle *= -1;
        }
        Steer(angle);
        // Factors stack: brake zone and danger together give 10 * 0.25 * 0.5 = 1.25, and the stop
        // flag overrides both with 0.
        float _maxSpeed = maxSpeed;
        if (inBrakeZone)
        {
            _maxSpeed *= 0.25F;
        }
        if (inDangerous)
        {
            _maxSpeed *= 0.5F;
        }
        if (inStopRange)
        {
            _maxSpeed = 0;
        }
        float y = rb.velocity.magnitude;
        // Band of tolerance: accelerate below the cap, brake above 1.2 times it, coast in between;
        // with a cap of 0 any motion brakes.
        if (y < _maxSpeed)
        {
            Accelerate(motor);
            Brake(0);
        }
        else if (y > _maxSpeed * 1.2F)
        {
            Accelerate(0);
            Brake(brake);
        }
        else
        {
            Accelerate(0);
            Brake(0);
        }
        ApplyVisual();
    }

    void Steer(float angle)
    {
        // Eases toward the target; at Unity's default 0.02 s fixed step each call closes 10
        // percent of the gap.
        FL_WheelCollider.steerAngle = Mathf.Lerp(FL_WheelCollider.steerAngle, angle, Time.fixedDeltaTime * 5);
        FR_WheelCollider.steerAngle = Mathf.Lerp(FR_WheelCollider.steerAngle, angle, Time.fixedDeltaTime * 5);
    }

    void Accelerate(float motor)
    {
        RL_WheelCollider.motorTorque = motor;
        RR_WheelCollider.motorTorque = motor;
    }

    void Brake(float brake)
    {
        RL_WheelCollider.brakeTorque = brake;
        RR_WheelCollider.brakeTorque = brake;
    }

    void ApplyVisual()
    {
        Vector3 position;
        Quaternion quaternion;
        FL_WheelCollider.GetWorldPose(out position, out quaternion);
        FL_Wheel.position = position;
        FL_Wheel.rotation = quaternion;
        FR_WheelCollider.GetWorldPose(out position, out quaternion);
        FR_Wheel.position = position;
        FR_Wheel.rotation = quaternion;
        RL_WheelCollider.GetWorldPose(out position, out quaternion);
        RL_Wheel.position = position;
        RL_Wheel.rotation = quaternion;
        RR_WheelCollider.GetWorldPose(out position, out quaternion);
        RR_Wheel.position = position;
        RR_Wheel.rotation = quaternion;
    }

    void RayTrace()
    {
        // Runs at most once per castDelay; between casts the last flags stay in force.
        if (nextcastTime >= Time.time)
        {
            return;
        }
        nextcastTime = Time.time + castDelay;
        inStopRange = false;
        inDangerous = false;
        RaycastHit rh;
        // The ray starts at the box collider's center in world space and reaches only
        // dangerousZoneRange, so every hit lies within it.
        if (Physics.Raycast(box.transform.TransformPoint(box.center), transform.forward, out rh, dangerousZoneRange))
        {
            if (rh.distance < stopRange)
            {
                inStopRange = true;
            }
            else if (rh.distance < dangerousZoneRange)
            {
                inDangerous = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the trigger of the waypoint currently targeted advances the route; others passed on
        // the way are ignored.
        Waypoint wp = other.GetComponent<Waypoint>();
        if (wp != null && wp == currentWaypoint)
        {
            currentWaypoint = currentWaypoint.GetRandomNeigbour();
            if (currentWaypoint == null)
            {
                // Returning here skips the brake-zone check for a car being removed.
                TrafficManager.Instance.DestroyCar(gameObject);
                return;
            }
        }
        if (other.CompareTag("BrakeZone"))
        {
            inBrakeZone = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("BrakeZone"))
        {
            inBrakeZone = false;
        }
    }
}
