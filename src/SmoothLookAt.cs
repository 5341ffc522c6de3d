[System.Serializable]
public partial class SmoothLookAt : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public float distanceMin;
    public float distanceMax;
    public float distanceInitial;
    /// <summary>
    /// Working orbit radius; Start sets it to distanceInitial, and LateUpdate clamps it to
    /// distanceMin..distanceMax every frame.
    /// </summary>
    public float distanceCurrent;
    public float scrollSpeed;
    public float xSpeed;
    public float ySpeed;
    /// <summary>
    /// x is yaw and y is pitch, both in degrees, consumed by Quaternion.Euler(y, x, 0) in
    /// LateUpdate.
    /// </summary>
    public float x;
    public float y;
    public int yMinLimit;
    public int yMaxLimit;
    public UnityEngine.Vector2 startPos;
    /// <summary>
    /// These flags are set by the horizontal drag direction and are never cleared, so the last drag
    /// keeps steering the automatic spin after the touch ends.
    /// </summary>
    public bool right;
    public bool left;
    public bool upperRight;
    public bool upperLeft;
    /// <summary>
    /// Inverse of the rotation taking (0,0,-1) onto the acceleration read in Start;
    /// getAccelerometer applies it.
    /// </summary>
    public UnityEngine.Matrix4x4 calibrationMatrix;

    public SmoothLookAt()
    {
        distanceMin = 10.0f;
        distanceMax = 15.0f;
        distanceInitial = 12.5f;
        scrollSpeed = 1f;
        xSpeed = 250.0f;
        ySpeed = 120.0f;
        yMinLimit = -40;
        yMaxLimit = 80;
    }

    public virtual void Start()
    {
        calibrateAccelerometer();
        // Seeding yaw and pitch from the current rotation keeps the first LateUpdate from snapping
        // the camera; Euler x is pitch, so it goes into y.
        UnityEngine.Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        distanceCurrent = distanceInitial;

        // Make the rigid body not change rotation
        if (GetComponent<UnityEngine.Rigidbody>())
            GetComponent<UnityEngine.Rigidbody>().freezeRotation = true;
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.touchCount > 0)
        {
            // Only the first touch rotates; a second touch is read in LateUpdate for pinch zoom.
            UnityEngine.Touch touchZero = UnityEngine.Input.touches[0];
            switch (touchZero.phase)
            {
                case UnityEngine.TouchPhase.Began:
                    // startPos stays fixed until the next Began, so the offset adds up every
                    // frame, e.g. holding 180 px right of the start adds 2 degrees of yaw per
                    // frame.
                    startPos = touchZero.position;
                    break;
                case UnityEngine.TouchPhase.Moved:
                    // Mathf.Sign returns 1 for zero, so a zero offset takes this branch, adds
                    // nothing and still sets right.
                    if (UnityEngine.Mathf.Sign(touchZero.position.x - startPos.x) > 0)
                    {
                        x += (touchZero.position.x - startPos.x) / 90;
                        right = true;
                        left = false;
                    }
                    else if (UnityEngine.Mathf.Sign(touchZero.position.x - startPos.x) < 0)
                    {
                        x += (touchZero.position.x - startPos.x) / 90;
                        left = true;
                        right = false;
                    }
                    if (UnityEngine.Mathf.Sign(touchZero.position.y - startPos.y) > 0)
                    {
                        // Subtracted, so an upward drag lowers the pitch.
                        y -= (touchZero.position.y - startPos.y) / 90;
                        upperRight = true;
                        upperLeft = false;
                    }
                    else if (UnityEngine.Mathf.Sign(touchZero.position.y - startPos.y) < 0)
                    {
                        y -= (touchZero.position.y - startPos.y) / 90;
                        upperLeft = true;
                        upperRight = false;
                    }
                    break;
                case UnityEngine.TouchPhase.Ended:
                    break;
            }
        }
    }

    public virtual void LateUpdate()
    {
        if (target)
        {
            // Constant spin per frame, not scaled by deltaTime: +0.7 after a right drag, -0.7
            // after a left drag, otherwise -0.3.
            if (right)
                x += 0.7f;
            else if (left)
                x -= 0.7f;
            else
                x -= 0.3f;

            distanceCurrent -= UnityEngine.Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;

            // Pinch compares this frame's finger gap with last frame's; a gap widening from 100 to
            // 120 px gives 20, cutting the distance by 10 before the clamp.
            if (UnityEngine.Input.touchCount > 1)
            {
                UnityEngine.Touch touchZero = UnityEngine.Input.GetTouch(0);
                UnityEngine.Touch touchOne = UnityEngine.Input.GetTouch(1);

                UnityEngine.Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                UnityEngine.Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                UnityEngine.Vector2 prevTouchDelta = touchZeroPrevPos - touchOnePrevPos;
                UnityEngine.Vector2 touchDelta = touchZero.position - touchOne.position;

                float deltaMagDiff = touchDelta.magnitude - prevTouchDelta.magnitude;

                distanceCurrent -= deltaMagDiff / 2;
            }

            // The clamp runs after both scroll and pinch, so neither can push the distance outside
            // 10..15 with the defaults.
            distanceCurrent = UnityEngine.Mathf.Clamp(distanceCurrent, distanceMin, distanceMax);

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            UnityEngine.Quaternion rotation = UnityEngine.Quaternion.Euler(y, x, 0);
            // Places the camera distanceCurrent behind the target along the rotated -Z; e.g.
            // identity rotation, distance 12.5 and a target at the origin gives (0,0,-12.5).
            UnityEngine.Vector3 position = rotation * new UnityEngine.Vector3(0.0f, 0.0f, -distanceCurrent) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps by one turn at most, then clamps; e.g. -380 becomes -20, which lies within -40..80.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return UnityEngine.Mathf.Clamp(angle, min, max);
    }

    public virtual void calibrateAccelerometer()
    {
        UnityEngine.Vector3 accel = UnityEngine.Input.acceleration;
        // Rotation mapping straight-down (0,0,-1) onto the device's acceleration at calibration
        // time.
        UnityEngine.Quaternion rotateQuaternion = UnityEngine.Quaternion.FromToRotation(new UnityEngine.Vector3(0.0f, 0.0f, -1.0f), accel);
        UnityEngine.Matrix4x4 matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, rotateQuaternion, new UnityEngine.Vector3(1, 1, 1));
        calibrationMatrix = matrix.inverse;
    }

    public virtual UnityEngine.Vector3 getAccelerometer(UnityEngine.Vector3 accelerator)
    {

        // Rotates a reading so that the calibration pose maps back onto the (0,0,-1) direction.
        return calibrationMatrix.MultiplyVector(accelerator);
    }

    public virtual void Main()
    {
    }
}
