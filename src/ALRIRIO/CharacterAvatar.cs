using UnityEngine;
using UnityEngine.AI;

namespace ALRIRIO
{
    /// <summary>
    /// The body of a character that walks the island.
    /// </summary>
    [RequireComponent(typeof(NavMeshAgent))]
    public class CharacterAvatar : MonoBehaviour
    {
        public NavMeshAgent agent;

        void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
        }
    }
}
