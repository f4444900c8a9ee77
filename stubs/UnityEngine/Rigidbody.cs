/*
 * Stands in for the Unity engine's Rigidbody: torque as an acceleration raises the angular
 * velocity by one frame's step, up to maxAngularVelocity. The body itself is not turned.
 */
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            if (mode != ForceMode.Acceleration)
                return;
            angularVelocity = angularVelocity + torque * Time.deltaTime;
            float speed = angularVelocity.magnitude;
            if (speed > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / speed);
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5
    }
}
