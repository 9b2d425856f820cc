// Stand-in for Unity's navigation agent: no navmesh; the agent walks straight toward its destination
// at its speed as frames pass.
namespace UnityEngine.AI
{
    /// <summary>
    /// Moves straight at full speed with no acceleration, whereas Unity's agent follows a path over
    /// the baked navmesh.
    /// </summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool moving;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                moving = true;
            }
        }

        public bool hasPath => moving;
        public Vector3 velocity { get; private set; }

        void Update()
        {
            if (!moving)
            {
                velocity = Vector3.zero;
                return;
            }
            var from = transform.position;
            transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
            velocity = Time.deltaTime > 0 ? (transform.position - from) / Time.deltaTime : Vector3.zero;
            if (Vector3.Distance(transform.position, target) <= stoppingDistance + 1e-4f) moving = false;
        }
    }
}
