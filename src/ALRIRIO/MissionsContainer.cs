/*
 * Unity component that exposes a public list of Mission objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALRIRIO
{
    public class MissionsContainer : MonoBehaviour
    {

        public List<Mission> missions;
    }
}
