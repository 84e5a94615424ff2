// Stand-in for Unity (UnityEngine.Rigidbody, ForceMode): keeps the body's state; nothing moves it (no gravity,
// no forces). MovePosition/MoveRotation are applied at the next fixed step, as Unity does.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        // The sum of the forces added and the mode of the last one (kept, never applied).
        internal Vector3 addedForce;
        internal ForceMode addedForceMode;
        Vector3? movePosition;
        Quaternion? moveRotation;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void MovePosition(Vector3 position) => movePosition = position;
        public void MoveRotation(Quaternion rot) => moveRotation = rot;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            addedForce += force;
            addedForceMode = mode;
        }

        internal void Step()
        {
            if (movePosition.HasValue) transform.position = movePosition.Value;
            if (moveRotation.HasValue) transform.rotation = moveRotation.Value;
            movePosition = null;
            moveRotation = null;
        }
    }
}
