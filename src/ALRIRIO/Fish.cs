/*
 * Points the attached NavMeshAgent at the scene object named ProductTarget once on start; the
 * destination is not updated afterwards.
 */
using UnityEngine;
using UnityEngine.AI;

namespace ALRIRIO {
    public class Fish : MonoBehaviour {

        Transform targetPosition;
        NavMeshAgent agent;

        // Use this for initialization
        void Start () {
            agent = GetComponent<NavMeshAgent>();
            targetPosition = GameObject.Find("ProductTarget").transform;
            agent.destination = targetPosition.position;
        }

    }
}
