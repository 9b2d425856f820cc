/*
 * Controls a character that starts Confused or Idle depending on the player's current step and
 * then runs two endless coroutines. Operate steers the avatar's nav agent along the waypoints
 * every 0.2 seconds, but only while the state is neither Arguing nor Confused. Talk shows a random
 * shout once the step is past 3. NextCharacterState moves Confused to Arguing to Idle, which
 * unlocks movement. Start also registers this instance with the dialogue controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO {
    public class CharacterAI : MonoBehaviour {
        public GameObject[] waypoints;
        public CharacterAvatar avatar;
        public Vector3 destination;
        public Transform target;
        public int waypoint;
        public CharacterState state = CharacterState.Confused;
        System.Random random;
        public List<string> shouts;
        public Animator animator;
        void Start() {
            DialogueController.instance.iffy = this;

            if(PlayerController.instance.data.currentStepInt == 1) {
                state = CharacterState.Confused;
                animator.Play("Confused");
                UIController.instance.TriggerSpeechBubble("Ooohhh... Hello!", this.transform);
            }
            else {
                state = CharacterState.Idle;
            }

            // The avatar has to be assigned before the coroutines start, because Operate reads
            // avatar.agent.
            avatar = GetComponent<CharacterAvatar>();
            random = new System.Random();

            StartCoroutine(Talk());
            StartCoroutine(Operate());
        }

        public void NextCharacterState() {
            if(state == CharacterState.Confused) {
                state = CharacterState.Arguing;
                animator.Play("Arguing");
            }
            else if(state == CharacterState.Arguing) {
                state = CharacterState.Idle;
            }
        }

        IEnumerator Operate() {
            while(true) {
                if(state == CharacterState.Arguing || state == CharacterState.Confused) {
                }
                else {
                    // Hack to intercept destination with target
                    if(Vector3.Distance(destination, target.position) > 1f) {
                        destination = target.position;
                        avatar.agent.destination = destination;
                    }
                    // A finished or stalled path advances to the next waypoint and wraps around.
                    // For example, with 3 waypoints, index 2 becomes 3, which resets to 0.
                    if(!avatar.agent.hasPath || avatar.agent.velocity.sqrMagnitude == 0f) {
                        if(waypoint < waypoints.Length) {
                            waypoint++;
                        }
                        if(waypoint >= waypoints.Length) {
                            waypoint = 0;
                        }
                        target = waypoints[waypoint].transform;
                    }
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        IEnumerator Talk() {
            var shout = string.Empty;
            // Until the step passes 3, nothing is shown and the check repeats every 15 seconds.
            var interval = 15;
            while(true) {
                if(PlayerController.instance.data.currentStepInt > 3) {
                    // The shouts list must be non-empty, or indexing with random.Next(0, 0)
                    // throws.
                    shout = shouts[random.Next(0, shouts.Count)];
                    UIController.instance.TriggerSpeechBubble(shout, this.transform);
                    // The upper bound is exclusive, so the next shout comes 15 to 29 seconds
                    // later.
                    interval = random.Next(15, 30);
                }
                yield return new WaitForSeconds(interval);
            }
        }
    }
}
